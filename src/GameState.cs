/// <summary>
/// Whether the player is playing or dead; PlayerController.Death switches it to Dead.
/// </summary>
public enum GameState
{
    Game,
    Dead
}
