/*
 * Pushes the slider's value into the SFX volume category whenever the slider changes.
 */
using UnityEngine;

public class SoundSlider : MonoBehaviour
{
	public UISlider slider;

	void Awake()
	{
		EventDelegate.Add( slider.onChange, SliderHandler );
	}

	void SliderHandler()
	{
		AudioController.SetCategoryVolume("SFX", UIProgressBar.current.value);
	}

}
