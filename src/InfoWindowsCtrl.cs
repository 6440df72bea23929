using UnityEngine;
using UnityEngine.UI;

// The scene's confirm dialog; Yes sends the method to the target.
public class InfoWindowsCtrl : MonoBehaviour
{
	private GameObject target;
	private string method;

	public static void AddInfo(GameObject target, string info, string method)
	{
		InfoWindowsCtrl window = FindObjectsOfType<InfoWindowsCtrl>(true)[0];
		window.target = target;
		window.method = method;
		window.GetComponent<Text>().text = info;
		window.gameObject.SetActive(true);
	}

	public void OnYes()
	{
		// Closed first, so the method may open it again.
		gameObject.SetActive(false);
		target.SendMessage(method);
	}

	public void OnNo()
	{
		gameObject.SetActive(false);
	}
}
