using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// User interface controller.
/// </summary>
public class CarParkUICtrl : MonoBehaviour
{
	public CarParkGameRule gameRule;
	//值（3个），剩余时间，良好事件，信息
	public SpeedInfo speedInfo;
	public Text gameTimeText;
	public Text goodText;
	public Text infoText;
	public Text starTimeText;
	
	public GameObject pause;
	public GameObject win;
	public GameObject fail;
	
	public Text starBonue;
	public Text timeBonus;
	public Text totalBonus;
	public Text starInfo;
	public Text timeInfo;
	public Text failHint;

	public GameObject blackmask;
	public bool isShowFail;
	public float showMenuDuration = 1.0f;
	public float hideMenuDuration = 1.0f;


	// skip button
	public Button skipButton;
	public RectTransform controlButtonsRoot;

	// 一个bool用来检查游戏是否还在暂停界面/失败界面/胜利界面的显示/隐藏过程中。
	public bool inShowingmenu;
	// 当前这关的奖励金币
	public int nowGameGetMoney { get; set; }


	void Start()
	{
		Destroy(blackmask, 0.5f);
	}
	
	/// <summary>
	/// 打开暂停界面.
	/// </summary>
	public void OpenPause () 
	{
		pause.SetActive(true);
		UITween.ShowTween("Pause");
		// inShowingmenu is cleared only after showMenuDuration, so callers can tell when the pause
		// menu has finished opening.
		DOVirtual.DelayedCall(showMenuDuration, () => {
			inShowingmenu = false;
		});
		// Cancels a pending ClosePause deactivation, so reopening within hideMenuDuration of closing
		// does not hide the menu again.
		DOTween.Kill("ClosePause");
	}
	
	/// <summary>
	/// 隐藏暂停界面.
	/// </summary>
	public void ClosePause()
	{
		UITween.HideTween("Pause");
		// The id "ClosePause" lets OpenPause kill this delayed deactivation; without the id, a
		// quick reopen would be switched off mid-show.
		DOVirtual.DelayedCall(hideMenuDuration, () => { pause.SetActive(false); }).SetId("ClosePause");
	}
	
	/// <summary>
	/// 打开失败界面.
	/// </summary>
	public void OpenFail()
	{
		// isShowFail makes the fail screen open once; later calls do nothing until the flag is
		// cleared elsewhere.
		if(!isShowFail)
		{
			fail.SetActive(true);
			UITween.ShowTween("Fail");
			isShowFail = true;
		}
	}
	
	/// <summary>
	/// 打开胜利界面.
	/// </summary>
	public void OpenWin()
	{
		win.SetActive(true);
		UITween.ShowTween("win");
	}
	
	/// <summary>
	/// 显示win界面的数据.
	/// </summary>
	/// <param name="starB">Star b.</param>
	/// <param name="timeB">Time b.</param>
	/// <param name="starsinfoB">Starsinfo b.</param>
	/// <param name="timeinfoB">Timeinfo b.</param>
	public void SetWinInfo(int starB, int timeB, string starsinfoB, string timeinfoB)
	{
		starBonue.text = "" + starB;
		timeBonus.text = "" + timeB;
		// Only the time bonus is recorded as the level's coin reward; the star bonus only appears
		// in the total shown.
		nowGameGetMoney = timeB;
		totalBonus.text = "" + (starB + timeB);
		starInfo.text = starsinfoB;
		timeInfo.text = timeinfoB;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		FreashTime();
		speedInfo.SetSpeed(gameRule.userCar.Speed);
	}
	
	/// <summary>
	/// Fail hint.
	/// </summary>
	/// <param name="info">Info.</param>
	public void ShowInfo(string info)
	{
		infoText.text = info;
		failHint.text = info;
		UITween.ShowTween("ShowInfo");
	}
	
	public void FreashGoodData(string info)
	{
		goodText.text = info;
	}
	
	public void FreashStarTime(float time)
	{
		// Splits seconds into mm:ss, e.g. 125.7 gives min 2 and second 5, shown as "02:05".
		int min = (int)(time / 60);
		int second = (int)(time - min * 60);
		starTimeText.text = min.ToString("00") + ":" + second.ToString("00");
	}
	
	private void FreashTime()
	{
		int min = (int)(gameRule.time / 60);
		int second = (int)(gameRule.time - min * 60);
		gameTimeText.text = min.ToString("00") + ":" + second.ToString("00");
	}
	

	/// <summary>
	/// SetSkipButtonState .
	/// </summary>
	/// <param name="showFlag">true: show skip button, false: show control buttons.</param>
	public void SetSkipButtonState(bool showFlag)
	{
		// The skip button and the control buttons are shown exclusively: one is visible when the
		// other is hidden.
		if (showFlag)
		{
			if (skipButton != null)
			{
				skipButton.gameObject.SetActive(true);
			}

			SetControlShow(false);
		}
		else
		{
			if (skipButton != null)
			{
				skipButton.gameObject.SetActive(false);
			}

			SetControlShow(true);
		}
	}

	/// <summary>
	/// Shows the control.
	/// </summary>
	/// <param name="bol">If set to <c>true</c> BOL.</param>
	public void SetControlShow(bool bol)
	{
		// The control root is optional; without it this method does nothing.
		if (!controlButtonsRoot)
		{
			return;
		}

		if (bol)
		{
			// Hidden by zero scale, not SetActive, so the buttons stay active while invisible.
			controlButtonsRoot.localScale = Vector3.one;
		}
		else
		{
			controlButtonsRoot.localScale = Vector3.zero;
		}
	}
}
