/*
 * Covers the settings and rendering helpers: how the volume slider turns its value into mixer
 * decibels and a stored pref, SetVolume, the mixer that Sound loads, and SetRenderQueue.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    static float Parameter(AudioMixer mixer, string name)
    {
        Assert.True(mixer.GetFloat(name, out float value));
        return value;
    }

    static Slider VolumeSlider(AudioMixer mixer)
    {
        // The engine is reset and one frame runs the script before the slider is read; PlayerPrefs
        // is not cleared here, so a stored value carries over.
        Engine.Reset();
        GameObject g = Level.Add("MusicSlider", Vector3.zero);
        VolumeSliderTest1 volume = g.AddComponent<VolumeSliderTest1>();
        volume.slider = g.AddComponent<Slider>();
        volume.mixer = mixer;
        volume.parameterName = "Music";
        Engine.Frame();
        return volume.slider;
    }

    [Fact]
    public void TheVolumeSliderStartsStoredOrFullAndSetsTheMixerInDecibels()
    {
        PlayerPrefs.DeleteAll();
        var mixer = new AudioMixer();
        Slider slider = VolumeSlider(mixer);
        Assert.Equal(1, slider.value);
        // Full volume 1 maps to 0 dB and 0 maps to -80; 0.5 gives 20·log10(0.5) ≈ -6.02.
        Assert.Equal(0, Parameter(mixer, "Music"), 3);
        slider.value = 0;
        Assert.Equal(-80, Parameter(mixer, "Music"), 3);
        slider.value = 0.5f;
        Assert.Equal(-6.02f, Parameter(mixer, "Music"), 2);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Music"));

        mixer = new AudioMixer();
        // A fresh mixer and slider pick up the stored 0.5 and apply -6.02 dB at once.
        Assert.Equal(0.5f, VolumeSlider(mixer).value);
        Assert.Equal(-6.02f, Parameter(mixer, "Music"), 2);
    }

    [Fact]
    public void SetVolumePassesItsValueToTheMixerAsItIs()
    {
        VolumeSliderTest2 volume = Level.Add("Volume", Vector3.zero).AddComponent<VolumeSliderTest2>();
        volume.audioMixer = new AudioMixer();
        volume.SetVolume(-20);
        Assert.Equal(-20, Parameter(volume.audioMixer, "Volume"));
    }

    [Fact]
    public void SoundLoadsTheMasterMixerFromResources()
    {
        var sound = new Sound();
        // Only a file with the .mixer extension loads as a mixer, so this needs a Master file of
        // that kind in the Resources folder beside the test output.
        sound.Awake();
        Assert.Equal("Master", sound.mixer.name);
    }

    [Fact]
    public void EachFrameTheMaterialsTakeTheirRenderQueuesAsFarAsBothGo()
    {
        Engine.Reset();
        GameObject g = Level.Add("Glass", Vector3.zero);
        Renderer renderer = g.AddComponent<Renderer>();
        renderer.materials = new[] { new Material(), new Material() };
        g.AddComponent<SetRenderQueue>();
        Engine.Frame();
        // The first material is raised to 3000 while the second stays at 2000; when the first is
        // set back, the next frame raises it again.
        Assert.Equal(3000, renderer.materials[0].renderQueue);
        Assert.Equal(2000, renderer.materials[1].renderQueue);
        renderer.materials[0].renderQueue = 2000;
        Engine.Frame();
        Assert.Equal(3000, renderer.materials[0].renderQueue);
    }
}
