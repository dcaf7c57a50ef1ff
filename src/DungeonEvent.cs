using UnityEngine;

/// <summary>
/// Sits on the dungeon event's canvas, so other scenes can show it again.
/// </summary>
public class DungeonEvent : MonoBehaviour
{
    public static GameObject dungeonCanvas;

    void Awake()
    {
        dungeonCanvas = gameObject;
    }
}
