using UnityEngine.SceneManagement;

/// <summary>
/// The dungeon scene "2DDungeonNavigation" and the battle it loads, "turnBasedCombatScene".
/// </summary>
public static class DungeonScene
{
    public const string Name = "2DDungeonNavigation";

    public static void Register()
    {
    }
}
