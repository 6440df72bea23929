/*
 * True when the saved DailyBonusDay equals today's date as yyyy-MM-dd.
 */
using System;
using UnityEngine;

public class DailyBonusCtrl
{
	public static bool IsGot()
	{
		return PlayerPrefs.GetString("DailyBonusDay") == DateTime.Today.ToString("yyyy-MM-dd");
	}
}
