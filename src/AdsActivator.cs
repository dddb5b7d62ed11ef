/*
 * Turns on each object in ads when this component awakes, skipping empty slots.
 */
using UnityEngine;

public class AdsActivator : MonoBehaviour
{
    public GameObject[] ads;
    public bool destroy;

    void Awake()
    {
        for (int i = 0; i < ads.Length; i++)
        {
            if(ads[i] != null)
            {
                ads[i].SetActive(true);
            }
        }
    }
}
