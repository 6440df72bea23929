/*
 * Drives the title screen: it plays the cover tween, copies the persisted sound and music volumes
 * into two toggles, writes 1 or 0 back when a toggle changes, opens and closes the settings panel,
 * and leaves for the help or garage scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Cover : MonoBehaviour 
{
	public Toggle music;
	public Toggle sound;
	
	bool isSettingOpen = false;

	void Start()
	{
		Main.Sington();
		UITween.ShowTween("Cover");
		// Only a stored volume of exactly zero turns a toggle off; any other value leaves the
		// toggle as set in the scene.
		if(PersistentAudioSettings.MixerVolume == 0) sound.isOn = false;
		if(PersistentAudioSettings.MusicVolume == 0) music.isOn = false;
	}
	
	public void OnSound(bool ison)
	{
		if(ison) {
			PersistentAudioSettings.MixerVolume = 1;
		} else {
			PersistentAudioSettings.MixerVolume = 0;
		}		
	}
	
	public void OnMusic(bool ison)
	{
		if(ison) {
			PersistentAudioSettings.MusicVolume = 1;
		} else {
			PersistentAudioSettings.MusicVolume = 0;
		}
	}
	
	public void OnSetting()
	{
		// The settings button works as a toggle.
		if(!isSettingOpen)
		{
			isSettingOpen = true;
			UITween.ShowTween("Setting");
		}
		else
		{
			isSettingOpen = false;
			UITween.HideTween("Setting");
		}
	}
	
	public void OnCloseSetting()
	{
		isSettingOpen = false;
		UITween.HideTween("Setting");
	}
	
	public void OnHelp()
	{
		ChangeScene.StartChange("Help");
	}
	
	public void OnPlayer()
	{
		Loading.LoadScene("Garage", "Loading");
	}
	
	
	
}
