/*
 * Counts its Text's integer toward a new value over 0.5 s, one Update at a time. Going from 100 to
 * 200, a 0.1 s frame shows 120.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextChangeAnimation : MonoBehaviour
{
	private float from;
	private float to;
	private float progress = 1;

	public void ChangeNum(int num)
	{
		from = int.Parse(GetComponent<Text>().text);
		to = num;
		progress = 0;
	}

	void Update()
	{
		if(progress >= 1) return;
		progress = System.Math.Min(1, progress + Time.deltaTime / 0.5f);
		GetComponent<Text>().text = "" + (int)(from + (to - from) * progress);
	}
}
