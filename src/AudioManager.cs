/*
 * On Awake, gives each configured Sound its own AudioSource with that Sound's clip, volume and
 * pitch, so that Play can later find a sound by name and start its source.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the scene's sound effects by name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    void Awake()
    {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
        }
    }

    public void Play(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
    }
}
