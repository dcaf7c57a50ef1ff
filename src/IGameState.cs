/// <summary>
/// Marks the state of one part of the game, such as a dungeon or a combat.
/// </summary>
public interface IGameState
{
}
