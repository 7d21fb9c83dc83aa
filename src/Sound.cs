/*
 * Serializable settings for one clip. Awake here is an ordinary method rather than a Unity
 * callback, and it loads the mixer named Master from Resources when called.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public AudioMixer mixer;

    [Range(0f, 1f)]//sliderit kotona
    public float volume;
    [Range(.1f, 3f)]
    public float pitch;

    public bool loop;

    public AudioSource source;

    public void Awake()
    {
        mixer = Resources.Load("Master") as AudioMixer;
    }

}
