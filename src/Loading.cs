/*
 * Reaches a scene through a loading scene, whose Start loads the stored target.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
	private static string nextScene;

	public static void LoadScene(string scene, string loadingScene)
	{
		nextScene = scene;
		SceneManager.LoadScene(loadingScene);
	}

	void Start()
	{
		SceneManager.LoadScene(nextScene);
	}
}
