using System;
using UnityEngine;

public class DailyBonusCtrl
{
	// The day the bonus was last taken is kept in PlayerPrefs.
	public static bool IsGot()
	{
		return PlayerPrefs.GetString("DailyBonusDay") == DateTime.Today.ToString("yyyy-MM-dd");
	}
}
