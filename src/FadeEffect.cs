/*
 * Sends a named message to an object after a delay.
 */
using UnityEngine;
using DG.Tweening;

public class FadeEffect
{
	public static void DoFade(float time, GameObject target, string method)
	{
		DOVirtual.DelayedCall(time, () => target.SendMessage(method));
	}
}
