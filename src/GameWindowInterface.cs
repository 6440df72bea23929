using System;
using System.Collections.Generic;

// The open windows, each a UITween panel named after its GameWindow, the last opened on top.
public class GameWindowInterface
{
	private static List<(GameWindow window, Action onClose)> windows = new List<(GameWindow, Action)>();

	public static void OpenWindow(GameWindow window, bool hideLast = true, Action onOpen = null, Action onClose = null)
	{
		if(hideLast && windows.Count > 0) UITween.HideTween(windows[^1].window.ToString());
		windows.Add((window, onClose));
		UITween.ShowTween(window.ToString());
		onOpen?.Invoke();
	}

	public static bool CloseLastWindow()
	{
		if(windows.Count == 0) return false;
		var last = windows[^1];
		windows.RemoveAt(windows.Count - 1);
		UITween.HideTween(last.window.ToString());
		last.onClose?.Invoke();
		return true;
	}
}
