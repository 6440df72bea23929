/*
 * Animates a bystander that dances from a random start frame until WalkToTarget hands it a path.
 * It then turns and walks from point to point, climbs on the last leg, and deactivates itself at
 * the end.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour 
{
	public string[] danceArray;
	public Transform[] walkPoints;
	public int nowPoint;
	public bool walkToTarget;
	
	void Start()
	{
		PlayDance();
	}
	
	private void PlayDance()
	{
		GetComponent<Animator>().Play("dance", -1, Random.Range(0f, 0.9f));
	}
	
	public void WalkToTarget(Transform[] points)
	{
		walkPoints = points;
		walkToTarget = true;
		GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);
		// A character already on the positive local-x side of the final point skips ahead to the
		// second-to-last point; otherwise it is snapped to the first point and dropped onto
		// whatever a downward raycast hits.
		if(walkPoints[walkPoints.Length-1].InverseTransformPoint(transform.position).x > 0)
		{
			nowPoint = walkPoints.Length - 2;
		}
		else
		{
			transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
			RaycastHit hit;
			if(Physics.Raycast(transform.position, -transform.up, out hit))
			{
				transform.position = hit.point;
			}
		}
	}
	
	private void SetSpeed()
	{
		GetComponent<Animator>().speed = 1f;
	}
	
	void Update()
	{
		if(walkToTarget)
		{
			Quaternion rot = transform.rotation;
			// Setting forward only serves to read the yaw toward the target. The old rotation is
			// restored and then turned toward that yaw by at most 300 degrees per second.
			transform.forward = walkPoints[nowPoint].position - transform.position;
			Vector3 toward = new Vector3(0, transform.eulerAngles.y, 0);
			transform.rotation = rot;
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(toward), 300 * Time.deltaTime);

			transform.Translate(0, 0, 1 * Time.deltaTime);
			
			if(nowPoint == walkPoints.Length - 1)
			{
				transform.Translate(0, 0.5f * Time.deltaTime, 0);
			}
			
			// Arrival is tested on the horizontal plane within 0.3 units, so the climb does not
			// affect it.
			if(Vector2.Distance(	new Vector2(transform.position.x, transform.position.z), 
								new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f)
			{
				nowPoint++;
				if(nowPoint == walkPoints.Length - 1)
				{
					GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
				}
				if(nowPoint == walkPoints.Length)
				{
					walkToTarget = false;
					gameObject.SetActive(false);
				}
			}
		}
	}
}
