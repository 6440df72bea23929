using UnityEngine;

public class CarParkGameRule : MonoBehaviour
{
	public VehicleController userCar;
	// The level's remaining seconds.
	public float time;

	void Update()
	{
		time = System.Math.Max(0, time - Time.deltaTime);
	}
}
