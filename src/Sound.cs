/*
 * Serializable settings for one named clip: volume 0 to 1, pitch 0.1 to 3, loop, and an
 * AudioSource hidden from the Inspector.
 */
using UnityEngine.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    [Range(0f, 1f)]
    public float volume;
    [Range(.1f, 3f)]
    public float pitch;
    public bool loop;

    [HideInInspector]
    public AudioSource source;
}
