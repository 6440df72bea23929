/*
 * Builds each scene in code and advances time. Load points Engine.build at the private static
 * method named after the scene plus Scene, so a name without such a method builds an empty scene.
 * The builders make objects with Go, Add, Label and Panel. Wire then copies each property of an
 * anonymous object into the public field of the same name, as a scene file's references would.
 * Frame and Wait advance the engine in 0.1 s steps.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ZenmerexGames.Common;

// The engine's part: builds each scene's objects with their fields wired, as a scene file would, and runs frames.
public static class Scenes
{
	public static void Load(string scene)
	{
		Engine.build = name => typeof(Scenes).GetMethod(name + "Scene", BindingFlags.NonPublic | BindingFlags.Static)?.Invoke(null, null);
		SceneManager.LoadScene(scene);
		Frame();
	}

	// A frame, and more while it loads a scene, so that the new scene starts.
	public static void Frame()
	{
		// Step returns true after building a scene, so it runs again until a frame loads nothing.
		// Opening Loading takes three steps: one builds it, a second runs its Start, which
		// requests the next scene, and builds that scene, and a third runs the new scene's Start.
		while(Engine.Step(0.1f)) { }
	}

	public static void Wait(float seconds)
	{
		// Each frame is 0.1 s, so Wait 1 runs about ten frames, each with any steps a scene load
		// adds.
		for(float t = 0; t < seconds; t += 0.1f) Frame();
	}

	/// <summary>
	/// Returns the first listed object with that name, or null; killed objects leave
	/// Engine.objects, so they are not found.
	/// </summary>
	public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

	static GameObject Go(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Go(name, parent).AddComponent<T>();

	static Text Label(string name, GameObject parent = null, string text = "")
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	static GameObject Panel(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = Go(name, parent);
		go.AddComponent<UITween>();
		// At scale zero, a panel's texts and its bracketed marker are left out of Print until a
		// tween scales it up.
		go.transform.localScale = Vector3.zero;
		go.SetActive(active);
		return go;
	}

	static T Wire<T>(T c, object fields)
	{
		// Each property name must match a public field of T; otherwise GetField gives null and
		// this line throws.
		foreach(PropertyInfo p in fields.GetType().GetProperties()) typeof(T).GetField(p.Name).SetValue(c, p.GetValue(fields));
		return c;
	}

	static Collider Box(string name, Vector3 position, Vector3 size)
	{
		Collider box = Add<Collider>(name);
		box.transform.position = position;
		box.size = size;
		return box;
	}

	static void CoverScene()
	{
		GameObject setting = Panel("Setting");
		// Cover's music and sound toggles sit under the Setting panel.
		Wire(Panel("Cover").AddComponent<Cover>(), new { music = Add<Toggle>("music", setting), sound = Add<Toggle>("sound", setting) });
		Label("ExitGame", null, "Exit? Yes / No / ShowMoreGame").gameObject.AddComponent<ExitGame>();
	}

	static void HelpScene() => Panel("Help").AddComponent<HelpCtrl>();

	static void LoadingScene() => Label("Loading", null, "Loading...").gameObject.AddComponent<Loading>();

	static void GarageScene()
	{
		Text coins = Label("Coins");
		Wire(coins.gameObject.AddComponent<Coins>(), new { text = coins });
		GameObject upgrade = Tab("upgrade");
		Panel("UpgradeButton", upgrade);
		// Wire returns the Garage, whose borads list is filled here with a single item, board; the
		// other lists sit under tabs.
		Wire(Go("Garage").AddComponent<Garage>(), new
		{
			busSpace = Go("busSpace").transform,
			carls = List("carls", "Car", Tab("car")),
			paints = List("paints", "ChangeColor", Tab("paint")),
			wheels = List("wheels", "ChangeWheel", Tab("wheel")),
			borads = List("borads", "ChangeBoard", null),
			maxSpeedValue = 20f,
			speedInfo = Label("speed").gameObject.AddComponent<ImageSlot>(),
			maxHandingValue = 20f,
			handingInfo = Label("handling").gameObject.AddComponent<ImageSlot>(),
			upgradeNeedMoney = Label("upgradePrice", upgrade),
			itemChooseColor = Color.green,
			itemUnchooseColor = new Color(1, 1, 1),
			upgradeReward = Add<RewardWatchAdButton>("upgradeReward", upgrade),
			buyButton = Go("buyButton"),
			buyButton2 = Go("buyButton2"),
			shakeStrength = 0.5f,
			shakeDuration = 0.5f,
			animoney = Panel("animoney", null, false),
		}).borads.CreatList(new List<string> { "board" });
		Panel("CarLock");
		Panel("unlockbg");
		Panel("Shop");
		Panel("LevelSelect");
		// The dialog starts inactive, and AddInfo still finds it because it searches inactive
		// objects too.
		Label("InfoWindow").gameObject.AddComponent<InfoWindowsCtrl>().gameObject.SetActive(false);
	}

	/// <summary>
	/// For example, Tab("paint") makes paintTab in group Garage with state paint, shown only while
	/// that state is chosen.
	/// </summary>
	static GameObject Tab(string state) => Wire(Add<ChangeImage>(state + "Tab"), new { group = "Garage", state }).gameObject;

	static ItemListCtrl List(string name, string kind, GameObject tab) => Wire(Add<ItemListCtrl>(name, tab), new { kind });

	static void LevelScene()
	{
		GameObject car = Go("car");
		car.transform.position = new Vector3(10, 0, 0);
		// The trigger box spans x -1 to 1, y 0.5 to 2.5 and z 2 to 4, and nothing overlaps it at
		// first. Against the ground, the y gap of 2 doubled is 4, which is more than 2 + 1.
		Wire(Box("trigger", new Vector3(0, 1.5f, 3), new Vector3(2, 2, 2)), new { isTrigger = true }).gameObject.AddComponent<GoUpTriger>().car = car;
		GameObject win = Panel("win", null, false), fail = Panel("Fail", null, false), controls = Label("controls", null, "Controls").gameObject;
		Wire(Go("HUD").AddComponent<CarParkUICtrl>(), new
		{
			gameRule = Wire(Go("rule").AddComponent<CarParkGameRule>(), new { userCar = car.AddComponent<VehicleController>(), time = 125f }),
			speedInfo = Label("speed").gameObject.AddComponent<SpeedInfo>(),
			gameTimeText = Label("time"),
			goodText = Label("good"),
			infoText = Label("info", Panel("ShowInfo")),
			starTimeText = Label("starTime"),
			pause = Panel("Pause", null, false),
			win,
			fail,
			starBonue = Label("starBonus", win),
			timeBonus = Label("timeBonus", win),
			totalBonus = Label("totalBonus", win),
			starInfo = Label("starInfo", win),
			timeInfo = Label("timeInfo", win),
			failHint = Label("failHint", fail),
			blackmask = Label("blackmask").gameObject,
			skipButton = Label("skip", null, "Skip").gameObject.AddComponent<Button>(),
			controlButtonsRoot = controls.AddComponent<RectTransform>(),
		});
		Box("ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
		for(int i = 1; i <= 2; i++)
		{
			GameObject dancer = Box("dancer" + i, new Vector3(i == 1 ? -3 : 8, 1, 0), new Vector3(0.5f, 2, 0.5f)).gameObject;
			dancer.AddComponent<Animator>();
			dancer.AddComponent<DancePeople>();
		}
		Go("p0");
		Go("p1").transform.position = new Vector3(0, 0, 6);
		Go("p2").transform.position = new Vector3(4, 0, 6);
		GameObject door = Go("door");
		door.AddComponent<Renderer>();
		door.AddComponent<ColorDoor>();
	}
}
