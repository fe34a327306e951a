/*
 * Makes sure the object has a BoxCollider, adding one if needed, and marks it as a trigger in
 * Awake; entering the trigger does nothing here.
 */
using UnityEngine;

public class MoneyAI : MonoBehaviour
{
    void Awake()
    {
        BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();

        if (boxCollider == null)
        {
            boxCollider = gameObject.AddComponent<BoxCollider>();
        }

        if (boxCollider != null)
        {
            boxCollider.isTrigger = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
    
    }
}
