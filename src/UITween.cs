using UnityEngine;
using DG.Tweening;

// A panel of its object's name, shown at scale one and hidden at scale zero.
public class UITween : MonoBehaviour
{
	public static void ShowTween(string name) { To(name, Vector3.one, 0.3f); }
	public static void HideTween(string name) { To(name, Vector3.zero, 0.3f); }
	public static void SetTweenTarget(string name) { To(name, Vector3.one, 0); }
	public static void SetTweenHide(string name) { To(name, Vector3.zero, 0); }

	private static void To(string name, Vector3 scale, float time)
	{
		foreach(UITween panel in FindObjectsOfType<UITween>(true))
		{
			if(panel.gameObject.name != name) continue;
			if(scale.x > 0) panel.gameObject.SetActive(true);
			panel.transform.DOKill();
			if(time > 0) panel.transform.DOScale(scale, time);
			else panel.transform.localScale = scale;
		}
	}
}
