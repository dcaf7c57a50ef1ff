using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Makes the combat scene active after a one-second delay, presumably once its additive load has
/// settled alongside the dungeon scene.
/// </summary>
public class CombatSceneActivator : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
         StartCoroutine(SlowLoad(1f));
         Debug.LogError(Time.timeScale);
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator SlowLoad(float seconds) {
        Debug.Log("activating scene");
        yield return new WaitForSeconds(seconds);
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("turnBasedCombatScene"));
    }
}
