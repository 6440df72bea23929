using UnityEngine;
using System.Collections;

/// <summary>
/// Go up trigger.
/// </summary>
public class GoUpTriger : MonoBehaviour 
{
	public GameObject car;
	public bool havePeople = false;
	int inside = 0;

	void Start () 
	{

	}
		
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		// V and C are keyboard shortcuts that fade and then call DoRide or DoUnRide on this object
		// by name; V only while someone stands in the trigger.
		if(havePeople && Input.GetKeyDown(KeyCode.V))
		{
			FadeEffect.DoFade(1, this.gameObject, "DoRide");
			MasterAudio.PlaySound("Ride");
		}
		
		if(Input.GetKeyDown(KeyCode.C))
		{
			FadeEffect.DoFade(1, this.gameObject, "DoUnRide");
			MasterAudio.PlaySound("Ride");
		}
	}

	void DoUnRide()
	{
		Hashtable hash = new Hashtable();
		hash.Add("RideCar", this);
		// Unriding disables the car before observers hear UnRideCar; riding enables it before
		// RideCar is posted.
		car.GetComponent<VehicleController>().isCanUse = false;
		NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", hash);
	}

	void DoRide()
	{
		car.GetComponent<VehicleController>().isCanUse = true;
		Hashtable hash = new Hashtable();
		hash.Add("RideCar", this);
		NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", hash);
	}

	
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter(Collider other)
	{
		// The flag stays set while any collider is still inside.
		inside++;
		havePeople = true;
	}
	
	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerExit(Collider other)
	{
		havePeople = --inside > 0;
	}
}
