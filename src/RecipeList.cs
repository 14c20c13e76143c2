/// <summary>
/// Places where a recipe can be crafted: by hand, at a workbench, or at a campfire.
/// </summary>
public enum RecipeList
{
    Hands,
    Workbench,
    Campfire
}
