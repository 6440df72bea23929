/*
 * Hides its own object when HideButton is called.
 */
using UnityEngine;

public class BuyUnlcokButton : MonoBehaviour
{
	public void HideButton()
	{
		gameObject.SetActive(false);
	}
}
