/*
 * Tracks the objects inside this trigger and passes each enter and exit on to every registered
 * Ability.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTriggerCollider : MonoBehaviour
{
    public List<GameObject> collidedObjects;
    public List<Ability> itemCheckers;

    void OnTriggerEnter(Collider col)
    {
        // The list holds an object only once, but the checkers are called on every enter,
        // including repeats.
        if (!collidedObjects.Contains(col.gameObject))
        {
            collidedObjects.Add(col.gameObject);
        }
        for (int i = 0; i < itemCheckers.Count; i++)
        {
            itemCheckers[i].CheckItem(col.gameObject);
        }
    }

    void OnTriggerExit(Collider col)
    {
        collidedObjects.Remove(col.gameObject);
        for (int i = 0; i < itemCheckers.Count; i++)
        {
            itemCheckers[i].UncheckItem(col.gameObject);
        }
    }
}
