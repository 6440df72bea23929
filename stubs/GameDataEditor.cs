// Stand-in for Game Data Editor: reads the game's data file, a JSON object of schemas, each a list of
// records with a Key, and hands out one data object per key, so changes last while the game runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameDataEditor
{
	public class GDEDataManager
	{
		public static GDEDataManager DataDictionary = new GDEDataManager();
		static JsonElement root;
		static Dictionary<string, object> made = new Dictionary<string, object>();

		public static void Init(string file)
		{
			root = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file))).RootElement;
			made.Clear();
		}

		public static List<string> GetKeysBySchema(string schema) =>
			root.GetProperty(schema).EnumerateArray().Select(r => r.GetProperty("Key").GetString()).ToList();

		public bool TryGetCustom<T>(string key, out T data) where T : class
		{
			if(!made.ContainsKey(key))
				foreach(JsonProperty schema in root.EnumerateObject())
					foreach(JsonElement r in schema.Value.EnumerateArray())
						if(r.GetProperty("Key").GetString() == key) made[key] = r.Deserialize<T>(new JsonSerializerOptions { IncludeFields = true });
			data = made.GetValueOrDefault(key) as T;
			return data != null;
		}
	}
}
