/*
 * Sits on a child trigger collider and relays its 2D trigger enter and exit events to the
 * CuttingTable on its parent.
 */
using UnityEngine;

public class CuttingTableTriggerForwarder : MonoBehaviour
{
    public CuttingTable parent;
    public void Start()
    {
        parent = transform.parent.GetComponent<CuttingTable>();
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        parent.OnTriggerEnterChild2D(other);
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        parent.OnTriggerExitChild2D(other);
    }
}
