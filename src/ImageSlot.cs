using UnityEngine;
using UnityEngine.UI;

// A bar in its Text, maxValue slots long when full.
public class ImageSlot : MonoBehaviour
{
	private float maxValue;
	private float max;

	public void Init(float maxValue, float max)
	{
		this.maxValue = maxValue;
		this.max = max;
	}

	public void FreshInfo(float value)
	{
		GetComponent<Text>().text = new string('|', (int)System.Math.Round(maxValue * value / max));
	}
}
