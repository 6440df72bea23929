/*
 * Shows a speed in its Text, truncated toward zero, so 12.9 shows 12.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedInfo : MonoBehaviour
{
	public void SetSpeed(float speed)
	{
		GetComponent<Text>().text = "" + (int)speed;
	}
}
