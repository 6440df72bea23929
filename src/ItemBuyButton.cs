using UnityEngine;

public class ItemBuyButton : MonoBehaviour
{
	public int data;
	public ItemListCtrl list;
	public BuyUnlcokButton buyUnlcokButton;

	// The player's click: a car is chosen at once; another item posts its list's notification.
	public void OnClick()
	{
		if(list.kind == "Car")
		{
			list.DefaultOnCilic(data);
			return;
		}
		list.Choose(data);
		NotificationCenter.DefaultCenter.PostNotification(this, list.kind);
	}
}
