/*
 * Pushes the slider's value into the Music volume category whenever the slider changes.
 */
using UnityEngine;

public class MusicSlider : MonoBehaviour
{
	public UISlider slider;

	void Awake()
	{
		EventDelegate.Add( slider.onChange, SliderHandler );
	}

	void SliderHandler()
	{
		AudioController.SetCategoryVolume("Music", UIProgressBar.current.value);
	}

}
