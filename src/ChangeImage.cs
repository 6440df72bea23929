/*
 * Within one group, ChangeImageState shows only objects whose state matches, searching inactive
 * ones too.
 */
using UnityEngine;

public class ChangeImage : MonoBehaviour
{
	public string group;
	public string state;

	public static void ChangeImageState(string group, string state)
	{
		foreach(ChangeImage image in FindObjectsOfType<ChangeImage>(true))
		{
			if(image.group == group) image.gameObject.SetActive(image.state == state);
		}
	}
}
