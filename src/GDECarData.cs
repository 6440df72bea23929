using System.Collections.Generic;

// The Car schema's data class; nowpaint and nowwheel index paint_list and wheel_list.
public class GDECarData
{
	public string Key;
	public string toshow;
	public bool isunlcok;
	public int nowLevel;
	public int nowpaint;
	public int nowwheel;
	public List<string> paint_list;
	public List<string> wheel_list;
	public int money;
	public int upDateMoney;
	public float speed;
	public float speedAdd;
	public float handl;
	public float handlAdd;
	public string fullUpdatekey;
	public string buyItNowKey;
}
