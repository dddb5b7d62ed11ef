/*
 * Destroys this object once it has fallen to y -20 or below, checking the cached transform every
 * five seconds after Awake.
 */
using UnityEngine;
using System.Collections;

public class PositionControl : MonoBehaviour {
    private Transform selfTransform;
    private YieldInstruction yi = new WaitForSeconds(5f); 
    private void Awake() {
        selfTransform = transform;
        StartCoroutine(CheckPosition());
    }
    private IEnumerator CheckPosition() {
        while(true) {
            yield return yi;
            Vector3 position = selfTransform.position;
            if(position.y <= -20f)
                break;
        }
        Destroy(gameObject);
    }
}
