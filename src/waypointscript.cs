/*
 * Moves the object once along the wayPoints path with a linear iTween, or lap after lap when
 * isLoop is set. Separately, LateUpdate tracks the nearest upcoming waypoint and tweens Child's
 * local z rotation toward that waypoint's angle.
 */
using UnityEngine;

public class waypointscript : MonoBehaviour {
	public Transform[] wayPoints;
	public float Patrolspeed;
	public bool isLoop;
	public int Maxloopcount;
	public float delayTime;
	[HideInInspector]
	public int loopcount;
	private int CurrentWaypoint;
	public GameObject Child;

	void Start () {
		PlaneMove ();
		iTween.RotateTo (Child.gameObject, iTween.Hash ("z", wayPoints [CurrentWaypoint].rotation.eulerAngles.z, "time", 5, "islocal", true));
	}
	void OnDrawGizmos(){
		iTween.DrawPath (wayPoints);
	}
	void Update () {
		
	}
	void LateUpdate () {
		// Within 5 units, the index advances, wrapping the last index back to 0; with 4 waypoints,
		// 3 becomes 0.
		if(Vector3.Distance(transform.position,wayPoints[CurrentWaypoint].position)<5f){
			if (CurrentWaypoint == wayPoints.Length - 1) {
				CurrentWaypoint = 0;
			} else {
				CurrentWaypoint++;
			}
			iTween.RotateTo (Child.gameObject, iTween.Hash ("z", 360f-wayPoints [CurrentWaypoint].rotation.eulerAngles.z, "time", 5, "islocal", true));
		}
	}
	void Patrol(){
		Vector3 destination=wayPoints [CurrentWaypoint].position;
		Vector3 dir = destination - transform.position;
		transform.LookAt (destination);
		// check if we are in range to switch waypoint
		if(dir.magnitude<0.01f){
			CurrentWaypoint++;
			Debug.Log ("updateWayPoint");
		}
	}
	void PlaneMove(){
		// Only the looping tween calls Finished when it ends, which starts the next lap.
		if(isLoop)
			iTween.MoveTo (gameObject, iTween.Hash ("path", wayPoints, "time", Patrolspeed, "delay", delayTime, "orienttopath", true, "easetype", iTween.EaseType.linear, "oncomplete", "Finished", "completetarget", gameObject));
		else
			iTween.MoveTo (gameObject, iTween.Hash ("path", wayPoints, "time", Patrolspeed, "delay", delayTime, "orienttopath", true, "easetype", iTween.EaseType.linear));
	}
	public void Finished(){
		// Only the first lap waits delayTime; later laps start at once.
		delayTime = 0;
		// Snaps back to the first waypoint, since each lap ends at the last one.
		gameObject.transform.position = wayPoints [0].position;
		PlaneMove ();
		loopcount++;
		Debug.Log("Finsihed loops"+loopcount); 
	}
	void rotateFun(){
		// rotateFun and rotateFun1 each name the other as oncomplete, so z swings between -20 and
		// 20 with no end.
		iTween.RotateTo (gameObject, iTween.Hash ("z", -20, "time", Random.Range (1, 5), "delay", Random.Range (1, 10),"onComplete","rotateFun1","onCompleteTarget",gameObject));
	}
	void rotateFun1(){
		iTween.RotateTo (gameObject, iTween.Hash ("z", 20, "time", Random.Range (1, 5), "delay", Random.Range (1, 10),"onComplete","rotateFun","onCompleteTarget",gameObject));
	}
}
