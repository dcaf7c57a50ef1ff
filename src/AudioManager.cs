/*
 * Keeps one sound player that lasts across scenes. In Awake each configured Sound gets its own
 * AudioSource, routed to the mixer's Master group when a mixer is set. Other code then plays or
 * stops sounds by name through the static instance.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    public static AudioManager instance;

    [SerializeField]
    AudioMixer MainMixer;
    private void Awake()
    {
        // The first instance claims the static slot; a later one destroys its whole GameObject and
        // returns before it creates any sources.
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        foreach (Sound sound in sounds)
        {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;
            sound.source.volume = sound.volume;
            sound.source.pitch = sound.pitch;
            sound.source.loop = sound.loop;
            if (MainMixer!=null)
            {
                // Uses the first group whose path matches "Master".
                sound.source.outputAudioMixerGroup = MainMixer.FindMatchingGroups("Master")[0];
                
            }

        }
    }
    private void Start()
    {
        Play("Theme");
        Play("Ambience");
    }
    public void ChangeMainAudio(float vol)
    {
        // Sets the mixer's exposed "volume" parameter to vol as given, without clamping it.
        MainMixer.SetFloat("volume",vol);
    }
    public void Play(string name)
    {
        // Array.Find returns the first Sound with that name, so with duplicate names only the
        // first plays; an unknown name only logs a warning.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound " + name + " not found"); 
            return;
        }
        s.source.Play();
    }
    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound " + name + " not found");
            return;
        }
        s.source.Stop();
    }
}
