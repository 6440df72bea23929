/*
 * Counts time down by each frame's delta, stopping at zero.
 */
using UnityEngine;

public class CarParkGameRule : MonoBehaviour
{
	public VehicleController userCar;
	public float time;

	void Update()
	{
		time = System.Math.Max(0, time - Time.deltaTime);
	}
}
