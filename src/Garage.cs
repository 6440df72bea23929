/*
 * Runs the garage screen. Start loads each Car-schema record, instantiates a showcase model for it
 * and selects the user's current car. FreashPage then shows only the selected model and refreshes
 * the lock overlay, the paint and wheel lists, the stat bars and the upgrade button. Buying,
 * upgrading and customising change fields on the selected GDECarData through coin spending,
 * purchase callbacks or item-button notifications, and these paths end by refreshing the page.
 * Level 5 is the upgrade cap in every path.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;
using ZenmerexGames.Common;
using DG.Tweening;

/// <summary>
/// Garage.
/// </summary>
public class Garage : ZallalinComponent 
{
	/// <summary>
	/// Static handle to the most recently started instance, assigned in Start.
	/// </summary>
	public static Garage garage;
	
	public int nowCar = 0;
	public Transform busSpace;
	public Transform ccamera;
	public Button rightButton;
	public Button leftButton;
	public Image rightImage;
	public Image leftImage;
	public Color disableColor;
	public Color enableColor;

	public Text carNeedMoney;
	public Text CarNeedRealMoneyText;
	
	public float maxSpeedValue;
	public ImageSlot speedInfo;

	public float maxHandingValue;
	public ImageSlot handingInfo;

	public Text upgradeNeedMoney;
	public Text fullyUpgradeNeedRealMoneyText;

	public ItemListCtrl paints;
	public ItemListCtrl wheels;
	public ItemListCtrl borads;
	public ItemListCtrl carls; 
	
	/// <summary>
	/// Tracks whether the CarLock overlay is up, so HideTween and the ResetCamera notification fire
	/// only when the state flips.
	/// </summary>
	private bool isnowPageLock = false;

	public GameObject daily;
	public string[] carsName;
	public Text motorNameText;
	public Sprite[] carsNameSprite;
	public Image carsNameImage;

	public Color itemChooseColor;
	public Color itemUnchooseColor;
	public bool hasShowPaintNow = false;
	public Button paintButton;

	public RewardWatchAdButton upgradeReward;

	public Image imagebg;
	public int nowcarlevel;

	public GameObject buyButton;
	public GameObject buyButton2;

	public float shakeStrength;
	public float shakeDuration;

	public GameObject animoney;

	/// <summary>
	/// Index-aligned with carShows: entry i of each list belongs to the same car, and nowCar
	/// indexes both.
	/// </summary>
	public List<GDECarData> cars = new List<GDECarData>();
	public List<GameObject> carShows = new List<GameObject>();

	void Start()
	{
		garage = this;
		//初始化车的数组
		List<string> carKeys = Main.Sington().GetKeysBySchema("Car");
		for(int i = 0; i < carKeys.Count; i++)
		{
			GDECarData carData;
			GDEDataManager.DataDictionary.TryGetCustom(carKeys[i], out carData);
			cars.Add(carData);
		}
		
		for(int i = 0; i < cars.Count; i++)
		{
			GameObject busTemp = (GameObject)Instantiate(Resources.Load("ShowBus/" + cars[i].toshow));
			busTemp.transform.SetParent(busSpace, false);
			carShows.Add(busTemp);
			// If no key matches the user's nowcar, nowCar stays 0.
			if(cars[i].Key == Main.Sington().GetUserData().nowcar) nowCar = i;
		}
		
		isnowPageLock = false;
		UITween.SetTweenHide("CarLock");
		
		carls.CreateCarList(cars, nowCar);
		
		CarClick();
		
		// These notification names match the private handlers below that take a Notification.
		NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
		NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
		NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
		
		if(!DailyBonusCtrl.IsGot())
		{
		}
		if(upgradeReward != null)
		{
			// A finished rewarded video grants the full upgrade; clicking the button starts the
			// video through the SDK.
			upgradeReward.finishWatchAdAction = SuccessFullyUpgradeCars;
			upgradeReward.availableActionButton = OnClickWatchVideo;
		}

	}
	
	// 作为购买的回调函数，进行车的解锁操作
	public override void BuySucceeded()
	{
		// A locked current car is unlocked; an already unlocked car jumps straight to level 5, the
		// cap that OnFullUpdate's billing is gated on.
		if(!this.GetNowCar().isunlcok)
		{
			GetNowCar().isunlcok = true;
			carls.FreashCarData();
			FreashPage();
			carls.DefaultOnCilic(nowCar);
			ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
			MasterAudio.PlaySound("Buy");
		}else{
			GetNowCar().nowLevel = 5;
			MasterAudio.PlaySound("WheelUpdate");
		}

		FreashPage();
	}

	
	private void SuccessFullyUpgradeCars()
	{
		GetNowCar().nowLevel = 5;
		MasterAudio.PlaySound("WheelUpdate");
		FreashPage();
	}
	
	private void OnClickWatchVideo(RewardWatchAdButton target)
	{
		ZallalinSDK.Instance().WatchRewardUnityVideoAd(target);
	}
	
	/// <summary>
	/// 玩游戏,显示关卡界面
	/// </summary>
	public void Play()
	{
		// 如果这辆车没有解锁，则无反应
		if(!GetNowCar().isunlcok) return;
		// Saving the key lets the next Start loop select this car again.
		Main.Sington().GetUserData().nowcar = GetNowCar().Key;
		
		GameWindowInterface.OpenWindow(GameWindow.LevelSelect, false, () => {
			UITween.SetTweenTarget("unlockbg");
		}, () => {
			UITween.SetTweenHide("unlockbg");
		});
	}
	
	private void ChangeColor(NotificationCenter.Notification note)
	{

		// The sender's data becomes the car's paint before FreashPartyBusSurface is posted, so
		// observers read the new value.
		GetNowCar().nowpaint = (note.sender as ItemBuyButton).data;
		
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		MasterAudio.PlaySound("Paint");
	}

	/// <summary>
	/// Direct-call counterpart of the notification handler; the sound plays only when bol is true.
	/// </summary>
	public void ChangeColor (ItemBuyButton item, bool bol = false) {
		GetNowCar().nowpaint = item.data;
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");

		if (bol) {
			MasterAudio.PlaySound ("Paint");
		}
	}
	
	private void ChangeWheel(NotificationCenter.Notification note)
	{
		
		GetNowCar().nowwheel = (note.sender as ItemBuyButton).data;
		
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		MasterAudio.PlaySound("WheelUpdate");
	}

	public void ChangeWheel (ItemBuyButton item, bool bol = false) {
		
		GetNowCar().nowwheel = item.data;
		
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");

		if (bol) {
			MasterAudio.PlaySound ("WheelUpdate");
		}
	}
	
	private void ChangeBoard(NotificationCenter.Notification note)
	{
		
		NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		MasterAudio.PlaySound("WheelUpdate");
	}
	
	public GDECarData GetNowCar()
	{
		// No bounds check is made here; OnLeft and OnRight keep nowCar inside cars.
		return cars[nowCar];
	}
	
	
	/// <summary>
	/// Ons the back.
	/// </summary>
	public void OnBack()
	{
		// An open garage window is closed first; only when CloseLastWindow returns false does it
		// go back to the cover scene.
		if(GameWindowInterface.CloseLastWindow()) return;
		ChangeScene.StartChange("Cover");
	}
	
	/// <summary>
	/// 刷新车库的界面
	/// </summary>
	public void FreashPage()
	{
		// All models are hidden and then only the selected one is shown.
		for(int i = 0; i < carShows.Count; i++)
		{
			carShows[i].gameObject.SetActive(false);
		}
		carShows[nowCar].gameObject.SetActive(true);
		
		if(cars[nowCar].isunlcok)
		{
			//如果当前车辆为解锁车辆，并且当前车辆为解锁界面处于开启状态则关闭
			if(isnowPageLock)
			{
				UITween.HideTween("CarLock");
				isnowPageLock = false;
			}
		}
		else
		{
			UITween.ShowTween("CarLock");
			if(!isnowPageLock)
			{
				NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
				isnowPageLock = true;
			}
		}
		
		paints.CreatList(cars[nowCar].paint_list);
		wheels.CreatList(cars[nowCar].wheel_list);
		
		upgradeNeedMoney.text = "" + GetNowCar().upDateMoney;

		// Stats grow linearly with level, and the bar maximum is level 5; for example, speed 100,
		// speedAdd 10 and level 2 give 120 out of 150.
		float speedMax = GetNowCar().speed + GetNowCar().speedAdd * 5;
		float speedAll = GetNowCar().speed + GetNowCar().speedAdd * GetNowCar().nowLevel;
		
		speedInfo.Init(maxSpeedValue, speedMax);
		speedInfo.FreshInfo(speedAll);

		float handingMax = GetNowCar().handl + GetNowCar().handlAdd * 5;
		float handingAll = GetNowCar().handl + GetNowCar().handlAdd * GetNowCar().nowLevel;
		
		handingInfo.Init(maxHandingValue, handingMax);
		handingInfo.FreshInfo(handingAll);

		//判断右侧升级栏是否应该隐藏
		if(cars[nowCar].nowLevel >= 5)
		{
			UITween.HideTween("UpgradeButton");
		}
		else
		{
			UITween.ShowTween("UpgradeButton");
		}

		nowcarlevel = cars[nowCar].nowLevel;

	}
	
	/// <summary>
	/// Fulls the update.
	/// </summary>
	public void OnFullUpdate()
	{
		// The level change for this purchase happens later, in BuySucceeded.
		if(GetNowCar().isunlcok && GetNowCar().nowLevel < 5)
		{
			Debug.Log(GetNowCar().fullUpdatekey);
			ZallalinSDK.Instance().BillItem(this ,GetNowCar().fullUpdatekey);
		}
	}
	
	/// <summary>
	/// Ons the click update.
	/// </summary>
	public void OnClickUpdate()
	{
		if(GetNowCar().isunlcok && GetNowCar().nowLevel < 5)
		{
			// The string matches the private UpgradeYes method below.
			InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna upgrade this vehicle?", "UpgradeYes");
		}
	}
	
	public void OnRealMoneyBuy()
	{
		ZallalinSDK.Instance().BillItem(this ,GetNowCar ().buyItNowKey);
	}
	
	/// <summary>
	/// 确定花钱更新车辆
	/// </summary>
	private void UpgradeYes()
	{
		if(cars[nowCar].nowLevel < 5)
		{
			// Coins are deducted and the level goes up by one only when the balance covers the
			// price; otherwise the shop is offered.
			if(Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
			{
				Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
				
				cars[nowCar].nowLevel ++;
				FreashPage();
				MasterAudio.PlaySound("WheelUpdate");
			}
			else
			{
				InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough coins!\nDo you want to buy some?", "GoShop");
			}
		}
	}
	
	/// <summary>
	/// 点击解锁按钮
	/// </summary>
	public void BuyCar()
	{
		InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna buy this vehicle?", "BuyCarYes");
	}
	
	/// <summary>
	/// 确定购买，如果有钱则解锁，否则显示出GoShop窗口
	/// </summary>
	private void BuyCarYes()
	{
		// On a successful unlock, the car list is refreshed and the car reselected so its lock
		// state shows.
		if(Main.Sington().GetUserData().money >= cars[nowCar].money)
		{
			Main.Sington().GetUserData().money -= cars[nowCar].money;
			cars[nowCar].isunlcok = true;
			carls.FreashCarData();
			FreashPage();
			carls.DefaultOnCilic(nowCar);
			MasterAudio.PlaySound("Buy");
		}
		else
		{
			InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough coins!\nDo you want to buy some?", "GoShop");
		}
	}
	
	private void GoShop()
	{
		GameWindowInterface.OpenWindow(GameWindow.Shop);
	}
	
	/// <summary>
	/// 上一辆车
	/// </summary>
	public void OnLeft()
	{
		// Clamps at both ends rather than wrapping.
		nowCar --;
		
		if(nowCar < 0 )
		{
			nowCar = 0;
		}
		
		FreashPage();
	}
	
	/// <summary>
	/// 下一辆车
	/// </summary>
	public void OnRight()
	{
		nowCar ++;
		
		if(nowCar == cars.Count ) 
		{
			nowCar --;
		}
		
		FreashPage();
		
		
	}

	/// <summary>
	/// 油漆的按钮
	/// </summary>
	public void PaintClick()
	{
		// Customisation tabs ignore clicks while the car is locked.
		if(!cars[nowCar].isunlcok)
		{
			return;
		}
		
		ChangeImage.ChangeImageState("Garage", "paint");
		// Preselects the item that matches the car's current paint.
		paints.DefaultOnCilic(cars[nowCar].nowpaint);
	}
	
	/// <summary>
	/// 轮子的按钮
	/// </summary>
	public void WheelClick()
	{
		if(!cars[nowCar].isunlcok)
		{
			return;
		}

		ChangeImage.ChangeImageState("Garage", "wheel");
		wheels.DefaultOnCilic(cars[nowCar].nowwheel);
	}
	
	/// <summary>
	/// 升级的按钮
	/// </summary>
	public void UpgardeClick()
	{
		if(!cars[nowCar].isunlcok)
		{
			return;
		}

		ChangeImage.ChangeImageState("Garage", "upgrade");
		carls.itemlist[0].buyUnlcokButton.HideButton();
	}
	
	/// <summary>
	/// 车子的按钮
	/// </summary>
	public void CarClick()
	{
		ChangeImage.ChangeImageState("Garage", "car");
		carls.DefaultOnCilic(nowCar);
	}

	//闪动解锁按钮
	public void ShakeTwoUnlockButtons () {
		// Running tweens are killed and the scale is reset so repeated calls do not stack; the
		// first button starts half a duration later, so the two shake in turn.
		buyButton.transform.DOKill();
		buyButton2.transform.DOKill();

		buyButton.transform.localScale = Vector3.one;
		buyButton2.transform.localScale = Vector3.one;

		buyButton.transform.DOShakeScale(shakeDuration, shakeStrength).SetDelay(shakeDuration / 2);
		buyButton2.transform.DOShakeScale(shakeDuration, shakeStrength);
	}

	// 获取金币
	public void gainCoins(int coins)
	{
		animoney.SetActive(true);
		UITween.ShowTween("animoney");
		// Coins are added at once; the Coins display picks up the change on its next poll.
		Main.Sington().GetUserData().money += coins;
		MasterAudio.PlaySound("Buy");
		// hideAnimoney is called by name after 0.5 seconds.
		Invoke("hideAnimoney", 0.5f);
	}

	public void hideAnimoney()
	{
		UITween.HideTween("animoney");
		animoney.SetActive(false);
	}
}
