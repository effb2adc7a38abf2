/*
 * Reruns the parent's CameraBoundUpdater.ValidateData when this child is edited, but only if the
 * first MonoBehaviour found on the parent is of that type.
 */
using UnityEngine;

public class OnValidateForwarder : MonoBehaviour
{
    public MonoBehaviour parent;

    private void OnValidate()
    {
        // Access the parent component and run its validation
        MonoBehaviour parentComponent = transform.parent.GetComponent<MonoBehaviour>();
        if (parentComponent != null)
        {
            if (parentComponent is CameraBoundUpdater cameraBoundUpdater)
            {
                cameraBoundUpdater.ValidateData();
            }
        }
    }
}
