/*
 * Scene object tied to a ConsumableData asset; two consumables count as the same when they
 * reference the same asset instance.
 */
using UnityEngine;

public class Consumable : MonoBehaviour
{
    public ConsumableData consumableData;
    public bool isSameConsumable(Consumable consumable)
    {
        return this.consumableData == consumable.consumableData;
    }
    public bool isSameConsumable(ConsumableData consumableData)
    {
        return this.consumableData == consumableData;
    }
}
