using UnityEngine;

/// <summary>
/// Spawns the background prefab chosen before the scene loads as a child of this object.
/// </summary>
public class BackgroundPlacer : MonoBehaviour
{
    /// <summary>if used, the background that you want to use its prefab is simply sckipped and missing</summary>
    public static GameObject ToLoadBackground;

    
    void Awake()
    {
        // Set statically by the loading scene; when it is not set the scene runs without a
        // background and only logs.
        if (ToLoadBackground != null)
        {
            Instantiate(ToLoadBackground, transform);
        }
        else
        {
            Debug.LogError("background was not given!");
        }
    }

  
}
