/*
 * Walks its object straight toward the scene object named Seat at one unit per second. On touching
 * a trigger tagged Seat, it stops, plays the sit animation and locks onto that seat.
 */
using UnityEngine;

public class WalkAndSit : MonoBehaviour {
	private Transform target;
	private bool Moving = true;
	private float speed = 1f;

	void Start () {
		target = GameObject.Find ("Seat").transform;
	}

	void Update ()
	{
		if(Moving)
		{
			transform.LookAt(target);

			float step = speed * Time.deltaTime;

			transform.position = Vector3.MoveTowards(transform.position, target.position, step);
		}
	}

	void OnTriggerEnter(Collider Other)
	{
		if (Other.gameObject.CompareTag ("Seat")) {
			Moving = false;
			GetComponent<Animator> ().SetBool ("Sit", true);
			// Kinematic, so physics no longer moves the passenger. Parenting keeps it seated as
			// the seat moves, and turning off both colliders stops any further trigger.
			GetComponent<Rigidbody> ().isKinematic = true;
			transform.position = Other.gameObject.transform.position;
			transform.rotation = Other.gameObject.transform.rotation;
			transform.parent = Other.gameObject.transform;
			GetComponent<CapsuleCollider>().enabled=false;
			Other.GetComponent<BoxCollider>().enabled=false;
		}
	}
}
