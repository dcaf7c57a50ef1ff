/*
 * Loads and unloads scenes additively after a half-second coroutine delay, switching the active
 * scene between turnBasedCombatScene and 2DDungeonNavigation.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;

public class DoubleSceneLoader : MonoBehaviour
{
    public void Load(string sceneName)
    {
        // A load request is ignored while the named scene is already loaded.
        if (!SceneManager.GetSceneByName(sceneName).isLoaded)
            StartCoroutine(RestLoad("turnBasedCombatScene"));
    }

    public void Unload(string sceneName)
    {
        if (SceneManager.GetSceneByName(sceneName).isLoaded)
            StartCoroutine("RestUnload", sceneName);
    }

    IEnumerator RestUnload(string sceneName)
    {
        yield return new WaitForSeconds(.5f);
        SceneManager.UnloadSceneAsync(sceneName);
        // The unload runs asynchronously, so the navigation scene is made active while the old
        // scene may still be loaded.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("2DDungeonNavigation"));
    }

    IEnumerator RestLoad(string sceneName)
    {
        yield return new WaitForSeconds(.5f);
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        // The load completes in the next frame; only then can the scene become active.
        yield return null;
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("turnBasedCombatScene"));

    }

}
