/*
 * Keeps one lazily made Main; the first Sington call also loads gde_data.json, and the instance
 * holds the player's UserData.
 */
using System.Collections.Generic;
using GameDataEditor;

public class Main
{
	private static Main main;
	private UserData userData = new UserData();

	public static Main Sington()
	{
		if(main == null)
		{
			main = new Main();
			GDEDataManager.Init("gde_data.json");
		}
		return main;
	}

	public UserData GetUserData()
	{
		return userData;
	}

	public List<string> GetKeysBySchema(string schema)
	{
		return GDEDataManager.GetKeysBySchema(schema);
	}
}
