/*
 * Declares three enumerations: consumable types, cooking methods and cooking states.
 */
using UnityEngine;

public enum ConsumableType
{
    Dish,
    Dessert,
    Drink
}

public enum CookingMethod
{
    Boiling,
    Pounding,
    Kneading,
    Cutting,
    Frying,
    Steeping
}

public enum CookingState
{
    Raw,
    Cooked,
    Burnt
}
