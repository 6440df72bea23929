// Stand-in for the maker's SDK (ads, billing, cross-promotion), not rebuilt: billing answers unpaid
// unless a test sets paid, and a rewarded video plays nothing and finishes at once.
using System;
using UnityEngine;

namespace ZenmerexGames.Common
{
	public static class Singleton<T> where T : new()
	{
		static T instance;
		public static T GetInstance() => instance ??= new T();
	}

	public class MoreGamesManager
	{
		public void Show() => Debug.Log("more games: the panel would open");
	}

	public class ZallalinComponent : MonoBehaviour
	{
		public virtual void BuySucceeded() { }
	}

	public class ZallalinSDK
	{
		static ZallalinSDK sdk = new ZallalinSDK();
		public static bool paid;
		public static ZallalinSDK Instance() => sdk;

		public void BillItem(ZallalinComponent buyer, string key)
		{
			if(paid) buyer.BuySucceeded();
			else Debug.Log("billing: " + key + " not paid");
		}

		public void WatchRewardUnityVideoAd(RewardWatchAdButton button) => button.finishWatchAdAction();
		public void CloseAdMobeInterstitialAllTheTime() => Debug.Log("ads: interstitials closed");
	}

	public class RewardWatchAdButton : MonoBehaviour
	{
		public Action finishWatchAdAction;
		public Action<RewardWatchAdButton> availableActionButton;
		public void OnClick() => availableActionButton(this);
	}
}
