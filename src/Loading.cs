using UnityEngine;
using UnityEngine.SceneManagement;

// The loading scene's component: it loads the scene asked for.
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
