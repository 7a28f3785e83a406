/*
 * Walks a CharacterController through the waypoint list, pausing at each point, and restarts the
 * list when loop is set. When the object touches a trigger tagged Seat, it is seated, the door
 * closes, and the train controls and cockpit camera go back to the player.
 */
using UnityEngine;

public class WayPointMove : MonoBehaviour {

	public Transform[] waypoint ;
	public float patrolSpeed = 3.0f;
	public bool loop = true;
	public float dampingLook = 6.0f;
	public float pauseDuration;
	private float curTime;

	private int currentWaypoint = 0;
	private CharacterController character;

	public GameObject RaceBrakeButtons;
	public GameObject ChangeCamBtn;

	private bool Moving = true;

	// Use this for initialization
	void Start () {
		character = GetComponent<CharacterController>();
	}

	// Update is called once per frame
	void Update () {
		if(Moving)
			{
			if(currentWaypoint < waypoint.Length)
			{

				patrol ();
			}else if (loop) {
				currentWaypoint = 0;
			}
		}

	}
	void patrol()
	{
		Vector3 targetPoint = waypoint[currentWaypoint].position;

		targetPoint.y = transform.position.y;
		Vector3 moveDirection = targetPoint - transform.position;
		// The target is flattened to the object's own height, so only horizontal distance counts,
		// and within 0.5 units it has arrived. A curTime of 0 means not yet waiting: with
		// pauseDuration 2, arriving at Time.time 10 moves on at 12 or later.
		if(moveDirection.magnitude < .5f )
		{
			if(curTime == 0)
			{
				curTime = Time.time;
			}
			if(Time.time - curTime >= pauseDuration)
			{
				currentWaypoint ++;
				curTime = 0;
			}
				
		}else
		{
			Quaternion rotation = Quaternion.LookRotation (targetPoint - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * dampingLook);
			character.Move (moveDirection.normalized * patrolSpeed * Time.deltaTime);
		}
	
	}

	void OnTriggerEnter(Collider Other)
	{
		if (Other.gameObject.CompareTag ("Seat")) {
			Moving = false;
			GetComponent<Animator> ().SetBool ("Sit", true);
			GetComponent<Animator> ().SetBool ("Walk", false);
			transform.position = Other.gameObject.transform.position;
			transform.rotation = Other.gameObject.transform.rotation;

			GameObject.Find ("AnimatedDoor").gameObject.GetComponent<Animator> ().SetBool ("DoorClose",true);
			RaceBrakeButtons.SetActive (true);
			GameObject.Find ("CockpitCam").gameObject.GetComponent<Camera> ().enabled = true;
			ChangeCamBtn.SetActive (true);
			// Destroying the seat and this component ends patrolling and keeps the trigger from
			// firing twice.
			Destroy (Other.gameObject);
			Destroy (this);
		}
	}
}
