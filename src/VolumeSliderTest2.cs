/*
 * Writes a value unchanged into the mixer's exposed Volume parameter.
 */
using UnityEngine;
using UnityEngine.Audio;

public class VolumeSliderTest2 : MonoBehaviour
{
    public AudioMixer audioMixer;

    public void SetVolume (float volume)
    {
        audioMixer.SetFloat("Volume", volume);
    }
}
