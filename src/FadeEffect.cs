using UnityEngine;
using DG.Tweening;

public class FadeEffect
{
	// After the fade's time, sends the method to the target.
	public static void DoFade(float time, GameObject target, string method)
	{
		DOVirtual.DelayedCall(time, () => target.SendMessage(method));
	}
}
