/*
 * Static HP values for three heroes and five enemies, held outside any scene object so they
 * persist across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StatCarrier : MonoBehaviour
{
    public static float SP1HP = 100;
    public static float SP2HP = 80;
    public static float SP3HP = 100;
    public static float SE1HP = 100;
    public static float SE2HP = 100;
    public static float SE3HP = 100;
    public static float SE4HP = 100;
    public static float SE5HP = 100;
}
