/*
 * Drives the game's scenes through the Scenes helpers (Load, Wait, Frame, Find) and checks the
 * cover, help, exit, garage, HUD, riding, dancer and door behaviour against what each screen
 * shows. The constructor resets the shared user data, game data, audio volume, billing flag, input
 * and open windows before every test, since all tests share one static world. Billing goes through
 * ZallalinSDK: with paid false BillItem only logs, and with paid true it calls BuySucceeded at
 * once. A rewarded video finishes inside the same call, so reward results can be asserted without
 * waiting.
 */
using System;
using System.IO;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using ZenmerexGames.Common;
using Xunit;
using static Scenes;

// One class, so the tests run one at a time: the engine is one static world.
public class GameTests
{
	/// <summary>
	/// Receives console output; the tests search it for logged scene changes, sounds and the
	/// more-games message.
	/// </summary>
	StringWriter log = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance per test, so this reset runs before each one and no test sees
	/// another's coins, car or windows.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(log);
		User.money = 0;
		User.nowcar = null;
		GDEDataManager.Init("gde_data.json");
		PersistentAudioSettings.MixerVolume = 1;
		ZallalinSDK.paid = false;
		Input.axes.Clear();
		// Ends only when CloseLastWindow returns false, so every window left stacked by an earlier
		// test is closed.
		while(GameWindowInterface.CloseLastWindow()) { }
	}

	static T Get<T>(string name) => Find(name).GetComponent<T>();
	static string TextOf(string name) => Get<Text>(name).text;
	/// <summary>
	/// A panel scaled to zero on x counts as hidden even while active, matching the scale checks on
	/// UpgradeButton and controlButtonsRoot.
	/// </summary>
	static bool Shown(string name) => Find(name).activeInHierarchy && Find(name).transform.localScale.x > 0;
	/// <summary>
	/// These read the current objects on each use, so they follow every Load.
	/// </summary>
	static UserData User => Main.Sington().GetUserData();
	static Garage G => Garage.garage;
	static GDECarData Car => Garage.garage.GetNowCar();

	[Fact]
	public void CoverKeepsTheSoundSettingsAndLeadsToHelpAndGarage()
	{
		Load("Cover");
		Cover cover = Get<Cover>("Cover");
		Assert.True(Shown("Cover"));
		cover.OnSetting();
		cover.OnCloseSetting();
		cover.OnSetting();
		Wait(0.35f);
		Assert.True(Shown("Setting"));
		cover.OnSound(false);
		cover.OnMusic(false);
		Load("Cover");
		// Both toggles read off after a reload, so the sound choices outlive the scene.
		Assert.False(Get<Toggle>("sound").isOn || Get<Toggle>("music").isOn);
		cover.OnHelp();
		Frame();
		Assert.NotNull(Get<HelpCtrl>("Help"));
		cover.OnPlayer();
		Frame();
		// Cover goes to the garage by way of the loading scene, in that order.
		Assert.Contains("scene: Loading\nscene: Garage\n", log.ToString());
	}

	[Fact]
	public void HelpShowsItsPanelAndGoesBack()
	{
		Load("Help");
		Wait(0.35f);
		Assert.True(Shown("Help"));
		Get<HelpCtrl>("Help").OnBack();
		Frame();
		Assert.NotNull(Get<Cover>("Cover"));
	}

	[Fact]
	public void ExitPromptQuitsOrShowsMoreGames()
	{
		Load("Cover");
		bool quit = false;
		Application.quitting += () => quit = true;
		Get<ExitGame>("ExitGame").Yes();
		Assert.True(quit);
		Get<ExitGame>("ExitGame").ShowMoreGame();
		Frame();
		Assert.Null(Find("ExitGame"));
		Assert.Contains("more games", log.ToString());
	}

	[Fact]
	public void CoinsFollowTheBalanceAndOpenTheShop()
	{
		Load("Garage");
		User.money = 300;
		Wait(0.65f);
		// Partway through, the shown balance is between 1 and 299, so it counts up toward the new
		// total; half a second later it reads 300.
		Assert.InRange(int.Parse(TextOf("Coins")), 1, 299);
		Wait(0.5f);
		Assert.Equal("300", TextOf("Coins"));
		Get<Coins>("Coins").OnShop();
		Wait(0.35f);
		Assert.True(Shown("Shop"));
		G.OnBack();
		Wait(0.35f);
		Assert.False(Shown("Shop"));
	}

	[Fact]
	public void GarageShowsTheLastCarAndStopsAtTheEnds()
	{
		User.nowcar = "van";
		Load("Garage");
		// With nowcar "van" the garage opens on index 1, the only car model shown.
		Assert.Equal(new[] { false, true, false }, G.carShows.Select(c => c.activeSelf));
		Wait(0.35f);
		Assert.True(Shown("CarLock"));
		Assert.Equal(11, TextOf("speed").Length);
		Assert.Equal("150", TextOf("upgradePrice"));
		// Two steps right reach index 2; three steps left stop at 0, so the index is clamped at
		// both ends.
		G.OnRight();
		G.OnRight();
		Assert.Equal(2, G.nowCar);
		G.OnLeft();
		G.OnLeft();
		G.OnLeft();
		Assert.Equal(0, G.nowCar);
		Wait(0.35f);
		Assert.False(Shown("CarLock"));
	}

	[Fact]
	public void BuyingACarTakesCoinsOrLeadsToTheShop()
	{
		Load("Garage");
		InfoWindowsCtrl dialog = Get<InfoWindowsCtrl>("InfoWindow");
		G.OnRight();
		// paid is false here, so the purchase only logs and the car stays locked.
		G.OnRealMoneyBuy();
		Assert.False(Car.isunlcok);
		G.BuyCar();
		// With no coins the first yes shows a "Not enough" message, and a second yes opens the
		// shop.
		dialog.OnYes();
		Assert.StartsWith("Not enough", TextOf("InfoWindow"));
		dialog.OnYes();
		Wait(0.35f);
		Assert.True(Shown("Shop"));
		User.money = 600;
		// 600 coins less the price leaves 100, so this car costs 500.
		G.BuyCar();
		dialog.OnYes();
		Assert.True(Car.isunlcok);
		Assert.Equal(100, User.money);
		Assert.False(Find("carls1unlock").activeSelf);
	}

	[Fact]
	public void BuySucceededUnlocksALockedCarElseUpgradesItFully()
	{
		Load("Garage");
		G.OnRight();
		// Billing now succeeds at once: a locked car is unlocked at level 0, and a full upgrade on
		// an unlocked car sets level 5.
		ZallalinSDK.paid = true;
		G.OnRealMoneyBuy();
		Assert.True(Car.isunlcok);
		Assert.Equal(0, Car.nowLevel);
		G.OnFullUpdate();
		Assert.Equal(5, Car.nowLevel);
	}

	[Fact]
	public void UpgradingStopsAtLevelFive()
	{
		Load("Garage");
		InfoWindowsCtrl dialog = Get<InfoWindowsCtrl>("InfoWindow");
		User.money = 450;
		// 450 coins pay for four upgrades totalling 400, leaving 50; the fifth attempt fails with
		// "Not enough".
		for(int i = 0; i < 5; i++)
		{
			G.OnClickUpdate();
			dialog.OnYes();
		}
		Assert.Equal(4, Car.nowLevel);
		Assert.Equal(50, User.money);
		Assert.StartsWith("Not enough", TextOf("InfoWindow"));
		dialog.OnNo();
		// paid is false, so a full upgrade changes nothing.
		G.OnFullUpdate();
		Assert.Equal(4, Car.nowLevel);
		// The reward lands inside OnClick and brings the car to level 5.
		Get<RewardWatchAdButton>("upgradeReward").OnClick();
		Assert.Equal(5, Car.nowLevel);
		Wait(0.35f);
		// At level 5 the upgrade button is scaled away, and further clicks open no dialog even
		// with 1000 coins.
		Assert.Equal(0, Find("UpgradeButton").transform.localScale.x);
		User.money = 1000;
		G.OnClickUpdate();
		Assert.False(dialog.gameObject.activeSelf);
	}

	[Fact]
	public void PaintAndWheelClicksAreKeptWithASound()
	{
		Load("Garage");
		G.PaintClick();
		Assert.True(Find("paintTab").activeSelf && !Find("carTab").activeSelf);
		// Switching tabs plays no paint sound; only choosing a paint does.
		Assert.DoesNotContain("sound: Paint", log.ToString());
		Get<ItemBuyButton>("paints2").OnClick();
		Assert.Equal(2, Car.nowpaint);
		Assert.Contains("sound: Paint", log.ToString());
		G.WheelClick();
		Get<ItemBuyButton>("wheels1").OnClick();
		Assert.Equal(1, Car.nowwheel);
		G.OnRight();
		G.OnLeft();
		G.PaintClick();
		// After leaving and returning to the car, paint 2 is still marked with itemChooseColor.
		Assert.Equal(G.itemChooseColor, Get<Image>("paints2").color);
	}

	[Fact]
	public void PlayBackCoinsAndShake()
	{
		Load("Garage");
		G.OnRight();
		// Index 2 is a locked car, so Play keeps nowcar null; index 0 stores "bus".
		G.Play();
		Assert.Null(User.nowcar);
		G.OnLeft();
		G.Play();
		Assert.Equal("bus", User.nowcar);
		Wait(0.35f);
		Assert.True(Shown("LevelSelect") && Shown("unlockbg"));
		G.OnBack();
		Wait(0.35f);
		Assert.False(Shown("LevelSelect") || Shown("unlockbg"));
		// Adds 50 coins and shows the coin animation, which is gone within 1.15 s; the shaken
		// buttons end at scale one.
		G.gainCoins(50);
		G.ShakeTwoUnlockButtons();
		Assert.Equal(50, User.money);
		Assert.True(Find("animoney").activeSelf);
		Wait(1.15f);
		Assert.False(Find("animoney").activeSelf);
		Assert.Equal(Vector3.one, Find("buyButton").transform.localScale);
		Assert.Equal(Vector3.one, Find("buyButton2").transform.localScale);
		G.OnBack();
		Frame();
		Assert.NotNull(Get<Cover>("Cover"));
	}

	[Fact]
	public void HudShowsTimeAndWinFigures()
	{
		Load("Level");
		CarParkUICtrl hud = Get<CarParkUICtrl>("HUD");
		Wait(0.55f);
		Assert.Null(Find("blackmask"));
		// The level timer reads 02:04 about half a second after loading.
		Assert.Equal("02:04", hud.gameTimeText.text);
		hud.OpenWin();
		hud.SetWinInfo(30, 50, "3 stars", "fast");
		Wait(0.35f);
		Assert.True(Shown("win"));
		// Total bonus is the sum 30 + 50 = 80, and the round's money is the second figure, 50.
		Assert.Equal("80", hud.totalBonus.text);
		Assert.Equal(50, hud.nowGameGetMoney);
		hud.FreashStarTime(125.7f);
		// 125.7 s shows as 02:05: two whole minutes and five seconds, the fraction dropped.
		Assert.Equal("02:05", hud.starTimeText.text);
		hud.ShowInfo("Park here");
		Assert.Equal("Park here", hud.failHint.text);
	}

	[Fact]
	public void HudPauseReopensFailOpensOnceSkipAndControlsNeverTogether()
	{
		Load("Level");
		CarParkUICtrl hud = Get<CarParkUICtrl>("HUD");
		// Pause still opens while a menu is flagged as showing, and after the animations the flag
		// is cleared with Pause visible.
		hud.inShowingmenu = true;
		hud.OpenPause();
		hud.ClosePause();
		hud.OpenPause();
		Wait(1.25f);
		Assert.False(hud.inShowingmenu);
		Assert.True(Shown("Pause"));
		hud.ClosePause();
		Wait(1.05f);
		Assert.False(hud.pause.activeSelf);
		hud.OpenFail();
		hud.fail.SetActive(false);
		// Once opened, fail does not reopen after being hidden.
		hud.OpenFail();
		Assert.False(hud.fail.activeSelf);
		// The skip button and the control buttons are never visible together.
		hud.SetSkipButtonState(true);
		Assert.True(hud.skipButton.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, hud.controlButtonsRoot.localScale);
		hud.SetSkipButtonState(false);
		Assert.False(hud.skipButton.gameObject.activeSelf);
		Assert.Equal(Vector3.one, hud.controlButtonsRoot.localScale);
	}

	/// <summary>
	/// The notification center reaches these methods by notification name; each appends that name
	/// to heard.
	/// </summary>
	class Listener : MonoBehaviour
	{
		public string heard = "";
		void RideCar(NotificationCenter.Notification note) { heard += note.name; }
		void UnRideCar(NotificationCenter.Notification note) { heard += note.name; }
	}

	[Fact]
	public void RidingTheCarAndTheTrigger()
	{
		Load("Level");
		Listener listener = new GameObject("listener").AddComponent<Listener>();
		NotificationCenter.DefaultCenter.AddObserver(listener, "RideCar");
		NotificationCenter.DefaultCenter.AddObserver(listener, "UnRideCar");
		VehicleController car = Get<VehicleController>("car");
		// Forward input and V with no one at the trigger leave the car unusable.
		Input.axes["Vertical"] = 1;
		Input.keys.Add(KeyCode.V);
		Wait(1.15f);
		Assert.False(car.isCanUse);
		Transform dancer = Find("dancer1").transform;
		// Placing the dancer at z = 2 sets havePeople on the trigger.
		dancer.position = new Vector3(0, 0, 2);
		Frame();
		Assert.True(Get<GoUpTriger>("trigger").havePeople);
		Input.keys.Add(KeyCode.V);
		Wait(0.85f);
		Assert.False(car.isCanUse);
		Wait(0.3f);
		// Once boarded, the car moves forward and its speed text reads 10.
		Assert.True(car.transform.position.z > 0);
		Assert.Equal("10", TextOf("speed"));
		Input.keys.Add(KeyCode.C);
		Wait(1.15f);
		Assert.False(car.isCanUse);
		// Boarding is notified before leaving, giving "RideCarUnRideCar".
		Assert.Equal("RideCarUnRideCar", listener.heard);
		dancer.position = new Vector3(0, 0, -2);
		Frame();
		Assert.False(Get<GoUpTriger>("trigger").havePeople);
	}

	[Fact]
	public void DancersDanceThenWalkThePointsAndGo()
	{
		Load("Level");
		Animator first = Get<Animator>("dancer1");
		// Dancers start in the dance state at a time below 0.9.
		Assert.Equal("dance", first.state);
		Assert.InRange(first.normalizedTime, 0, 0.9f);
		Transform[] points = { Find("p0").transform, Find("p1").transform, Find("p2").transform };
		Get<DancePeople>("dancer1").WalkToTarget(points);
		Get<DancePeople>("dancer2").WalkToTarget(points);
		Assert.Equal("IdleWalk", first.state);
		Assert.Equal(0, first.transform.position.y);
		// Starting a walk sends dancer2 toward point 1 and switches to IdleWalk on level ground.
		Assert.Equal(1, Get<DancePeople>("dancer2").nowPoint);
		Wait(7);
		Assert.Equal("UphillWalk", first.state);
		Assert.True(first.transform.position.y > 0);
		// After the uphill walk the dancer is deactivated.
		Wait(5);
		Assert.False(first.gameObject.activeSelf);
	}

	[Fact]
	public void DoorCyclesRedGreenYellowHalved()
	{
		Load("Level");
		Material door = Get<Renderer>("door").material;
		// Passes when the summed absolute RGB differences stay below 0.05.
		Action<Color> near = c => Assert.True(Math.Abs(c.r - door.color.r) + Math.Abs(c.g - door.color.g) + Math.Abs(c.b - door.color.b) < 0.05f);
		// Door colours at half strength: red at 0.15 s, green at 0.4 s, yellow at 0.69 s, red
		// again at 1.0 s.
		Wait(0.15f);
		near(Color.red * 0.5f);
		Wait(0.25f);
		near(Color.green * 0.5f);
		Engine.Step(0.29f);
		near(Color.yellow * 0.5f);
		Engine.Step(0.31f);
		near(Color.red * 0.5f);
	}
}
