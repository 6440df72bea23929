/*
 * A static wrapper that requests a scene load by name.
 */
using UnityEngine.SceneManagement;

public class ChangeScene
{
	public static void StartChange(string scene)
	{
		SceneManager.LoadScene(scene);
	}
}
