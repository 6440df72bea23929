using UnityEngine;
using ZenmerexGames.Common;

public class ExitGame : MonoBehaviour 
{
	void Start()
	{

	}

	/// <summary>
	/// Yes this instance.
	/// </summary>
	public void Yes()
	{
		Application.Quit();
		Debug.Log ("Application.Quit ();");
	}

	/// <summary>
	/// No this instance.
	/// </summary>
	public void No()
	{
		Destroy(gameObject);
	}

	public void ShowMoreGame()
	{
		// The prompt is destroyed after opening the other panel, like No.
		Singleton<MoreGamesManager>.GetInstance().Show();

		Destroy(gameObject);
	}
}
