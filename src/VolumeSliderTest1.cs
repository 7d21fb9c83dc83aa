/*
 * Binds a slider to an exposed mixer parameter and stores the slider value in PlayerPrefs under
 * that parameter's name, defaulting to full volume.
 */
using UnityEngine.Audio;
using UnityEngine;
using UnityEngine.UI;

public class VolumeSliderTest1 : MonoBehaviour
{
    public Slider slider;
    public AudioMixer mixer;
    public string parameterName;

    private void Awake()
    {
        float tempVal = PlayerPrefs.GetFloat(parameterName, slider.maxValue);
        SetVolume(tempVal);
        slider.value = tempVal;
        slider.onValueChanged.AddListener(delegate { SetVolume(slider.value); });

    }
    void SetVolume(float _value)
    {
        mixer.SetFloat(parameterName, ConvertToDecibel(_value / slider.maxValue));
                PlayerPrefs.SetFloat(parameterName, _value);
    }

    public float ConvertToDecibel(float _value)
    {
        // A value of 1 gives 0 dB and 0.5 gives about -6 dB. Values of 0.0001 or below clamp to
        // -80 dB.
        return Mathf.Log10(Mathf.Max(_value, 0.0001f)) * 20;
    }

}
