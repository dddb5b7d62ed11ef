/*
 * Merges this object's static children into batches once it awakes.
 */
using UnityEngine;

public class AwakeBatch : MonoBehaviour
{
    void Awake()
    {
        StaticBatchingUtility.Combine(gameObject);
    }
}
