/*
 * Shows the player's coin balance. It polls the stored money every checkTime seconds of real time,
 * and when the value differs from the shown one it animates the text toward it through a
 * TextChangeAnimation that is added on the first change.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Coins.
/// </summary>
public class Coins : MonoBehaviour 
{
	public Text text;
	public float checkTime = 0.5f;
	
	private float nowTime;
	private int nowMoney;
	
	private TextChangeAnimation textAnim;
	
	void Start()
	{
		nowTime = Time.realtimeSinceStartup;
	}
	
	void OnEnable()
	{
		// Re-enabling snaps the text to the current balance without animation, so later polls
		// compare against this value.
		nowMoney = Main.Sington().GetUserData().money;
		text.text = "" + nowMoney;
	}
	
	private void FreashCoins()
	{
		int money = Main.Sington().GetUserData().money;
		if(money == nowMoney) return;
		nowMoney = money;
		if(!textAnim)
		{
			textAnim = text.gameObject.AddComponent<TextChangeAnimation>();
		}
		textAnim.ChangeNum(nowMoney);
	}
	
	/// <summary>
	/// Ons the shop.
	/// </summary>
	public void OnShop()
	{
		GameWindowInterface.OpenWindow(GameWindow.Shop);
	}
	
	void Update()
	{
		if(nowTime + checkTime < Time.realtimeSinceStartup)
		{
			nowTime = Time.realtimeSinceStartup;
			FreashCoins();
		}
	}
}
