/*
 * Plays the help tween on each enable; back returns to the cover scene.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour 
{
	void OnEnable()
	{
		UITween.ShowTween("Help");
	}
	
	public void OnBack()
	{
		ChangeScene.StartChange("Cover");
	}
}
