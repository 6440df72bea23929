/*
 * Builds a row of ItemBuyButtons under this object and marks the chosen one by tinting its Image
 * with Garage.garage's colours. CreateCarList also gives each car item an unlock label, shown
 * while the matching Garage car is locked. DefaultOnCilic chooses an item and applies it through
 * Garage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemListCtrl : MonoBehaviour
{
	// "Car", or the notification that a click on an item posts: ChangeColor, ChangeWheel or ChangeBoard.
	public string kind;
	public List<ItemBuyButton> itemlist = new List<ItemBuyButton>();

	public void CreatList(List<string> list)
	{
		foreach(ItemBuyButton item in itemlist) Destroy(item.gameObject);
		itemlist.Clear();
		for(int i = 0; i < list.Count; i++)
		{
			// Items are named after the list plus their index, for example paints0.
			GameObject go = new GameObject(gameObject.name + i);
			go.transform.SetParent(transform, false);
			go.AddComponent<Text>().text = list[i];
			go.AddComponent<Image>();
			ItemBuyButton item = go.AddComponent<ItemBuyButton>();
			item.data = i;
			item.list = this;
			itemlist.Add(item);
		}
	}

	public void CreateCarList(List<GDECarData> cars, int nowCar)
	{
		CreatList(cars.ConvertAll(car => car.Key));
		foreach(ItemBuyButton item in itemlist)
		{
			GameObject go = new GameObject(item.gameObject.name + "unlock");
			go.transform.SetParent(item.transform, false);
			go.AddComponent<Text>().text = "Unlock";
			item.buyUnlcokButton = go.AddComponent<BuyUnlcokButton>();
		}
		FreashCarData();
		Choose(nowCar);
	}

	public void FreashCarData()
	{
		for(int i = 0; i < itemlist.Count; i++)
		{
			// Item i is taken to be Garage.garage.cars[i], so the cars must be in the list's
			// order.
			itemlist[i].buyUnlcokButton.gameObject.SetActive(!Garage.garage.cars[i].isunlcok);
		}
	}

	// The default choice: no click sound.
	public void DefaultOnCilic(int index)
	{
		Choose(index);
		if(kind == "Car")
		{
			Garage.garage.nowCar = index;
			Garage.garage.FreashPage();
		}
		else if(kind == "ChangeColor") Garage.garage.ChangeColor(itemlist[index]);
		else if(kind == "ChangeWheel") Garage.garage.ChangeWheel(itemlist[index]);
	}

	public void Choose(int index)
	{
		for(int i = 0; i < itemlist.Count; i++)
		{
			// An index outside the list, such as -1, leaves every item unchosen.
			itemlist[i].GetComponent<Image>().color = i == index ? Garage.garage.itemChooseColor : Garage.garage.itemUnchooseColor;
		}
	}
}
