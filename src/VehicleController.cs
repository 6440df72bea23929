/*
 * Drives forward at the Vertical axis times maxSpeed per second while isCanUse is set; otherwise
 * Speed is zero.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour
{
	public bool isCanUse;
	public float maxSpeed = 10;
	public float Speed;

	void Update()
	{
		Speed = isCanUse ? Input.GetAxis("Vertical") * maxSpeed : 0;
		transform.Translate(0, 0, Speed * Time.deltaTime);
	}
}
