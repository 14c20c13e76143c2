/*
 * Serializable recipe data: the result item, ingredient counts, extra needed items and a level
 * requirement.
 */
using UnityEngine;

[System.Serializable]
public class CraftingRecipe 
{
    public string name;
    public RecipeList recList;
    public ItemType result;
    public CraftingIngredient[] ingredients;
    public ItemType[] needItems;
    public int LvlNeed;
}
