/*
 * Recipe asset naming a dish, its type, the ingredient assets it needs, cooking time and
 * instruction steps.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewConsumable", menuName = "Consumable")]
public class ConsumableData : ScriptableObject
{
    public ConsumableType type;
    public string consumableName;
    public List<IngredientData> ingredients;
    public float cookingTime;
    public List<string> instructions;
}
