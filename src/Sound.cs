using System;
using UnityEngine;

/// <summary>
/// Serializable so that lists of Sound can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class Sound
{
    // Name of the sound effect
    public string name;
    // Audioclip of the sound effect
    public AudioClip clip;
    // Volume that sound effect plays with
    [Range(0f, 1f)] public float volume;
    // Pitch at which audio source plays sound
    [Range(0.1f, 3f)] public float pitch;
    // Source that will play sound effect
    [HideInInspector] public AudioSource source;
}
