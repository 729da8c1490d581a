/*
 * Runs a nav-mesh zombie. Start scales its health by a stored difficulty setting and starts two
 * endless coroutines: one steers the agent toward the nearer of the first two tagged target points
 * each second, and one handles attacking the player every tenth of a second while Attcking is set.
 * Car hits arrive through HealthReduce, which stops the agent, takes off an amount based on the
 * selected car and schedules Rebirth. Update calls EnemyDead once health reaches zero, which pays
 * coins, counts a target and destroys the object five seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;

public class EnemyZombie : Enemy {
	Transform Goal;
	NavMeshAgent agent;
	Animator ZombieAnim;
	public bool isfollowpath;
	Transform target;
	GameObject[] targetpoints;
	public GameObject health;

	void Start ()
	{
		
		agent = GetComponent<NavMeshAgent> ();
		ZombieAnim = GetComponent<Animator> ();


		targetpoints = GameObject.FindGameObjectsWithTag ("TargetPoint");
		// Random.Range with ints excludes its upper bound, so any tagged point can be chosen;
		// navigation replaces this target on its first pass unless isfollowpath is set.
		target = targetpoints [Random.Range (0, targetpoints.Length)].transform; 
	
		StartCoroutine (checkAttack ());
		StartCoroutine (navigation ());
		//check Levl Values
		if (PlayerPrefs.GetInt ("DiffLevel") == 0) {
			maxHealth = maxHealth;
		} else if (PlayerPrefs.GetInt ("DiffLevel") == 1) {
			// Level 1 doubles health, so a base of 10 becomes 20; any stored value other than 0 to
			// 3 multiplies it by five.
			maxHealth = maxHealth * 2;
		} else if (PlayerPrefs.GetInt ("DiffLevel") == 2) {
			maxHealth = maxHealth * 3;
		} else if (PlayerPrefs.GetInt ("DiffLevel") == 3) {
			maxHealth = maxHealth * 4;
		} else {
			maxHealth = maxHealth * 5;
		}
		healthValue = maxHealth;
	
	}
	void Update ()
	{
		// The isdead check keeps EnemyDead to a single run, because health stays at or below zero
		// on every later frame.
		if (healthValue <= 0 && isdead == false) {
			print ("playerDied");
			EnemyDead ();
		}
	}

	IEnumerator navigation ()
	{
		while (true) {
			if (isfollowpath == false) {
				// This reads indexes 0 and 1, so the scene needs at least two objects tagged
				// TargetPoint.
				if (Vector3.Distance (transform.position, targetpoints [0].transform.position) > Vector3.Distance (transform.position, targetpoints [1].transform.position)) {
					target = targetpoints [1].transform;
				} else {
					target = targetpoints [0].transform;
				}
				agent.destination = target.position;
			}
			yield return new WaitForSeconds (1f);
		}
	}

	//Enemy Attck
	public void AttackAnim ()
	{
	}

	//Eneny Dead
	public void EnemyDead ()
	{
		isdead = true;
		agent.speed = 0;
		ZombieAnim.SetInteger ("Anim", 2);
		if (PlayerController.instance.isDiffuseEnable == true) {
			PlayerController.instance.isDiffuseEnable = false;
		}
		if (GameManager.instance.levelAlreadyPlayed == false) {
			GameManager.instance.Coins += 500;
		} else {
			GameManager.instance.Coins += 50;
		}
		GameManager.instance.TargetCompleted++;
		Destroy (this.gameObject, 5f);
	}
	public override void HealthReduce ()
	{
		print ("collision");
		agent.speed = 0;
		ZombieAnim.SetInteger ("Anim", 2);
		if (healthValue > 0f) {
			if (RCC_CarControllerV3.instance.speed > 10) {

				// Example with SelectedCar 3: health 5 drops to 2, or to 1 if the car is upgraded;
				// health 3 is not greater than 3, so it is set straight to 0.
				if (healthValue > PlayerPrefs.GetInt ("SelectedCar")) {
					if (PlayerController.instance.isUpgraded == false) {
						healthValue = healthValue - PlayerPrefs.GetInt ("SelectedCar");
					} else {
						healthValue = healthValue - (PlayerPrefs.GetInt ("SelectedCar") + 1);
					}
				} else {
					healthValue = 0f;
				}
				// The bar's x scale is the fraction of health left, so 2 of 10 gives 0.2.
				health.transform.localScale = new Vector3 (healthValue / maxHealth, 1, 1);
			}
		}
		if (healthValue > 0f) {
			// Rebirth checks isdead itself, because the zombie can die during this one-second
			// delay.
			Invoke ("Rebirth", 1f);
		}

	}

	public void Rebirth ()
	{
		if (isdead)
			return;
		agent.speed = 2;
		ZombieAnim.SetInteger ("Anim", 0);
	}

	IEnumerator checkAttack ()
	{
		while (true) {
			if (isdead == false) {
				if (Attcking == true) {
					Vector3 playerpos = GameObject.FindGameObjectWithTag ("Player").transform.position;
					playerpos.y = transform.position.y;
					transform.LookAt (playerpos);
					if (ZombieAnim.GetInteger ("Anim") != 1) {
						if (GameManager.instance.islevelFail == false && GameManager.instance.islevelCompleted == false) {
							ZombieAnim.SetInteger ("Anim", 1);
						}
					}
					// With the 0.1 second loop, this removes up to ten health per second. It only
					// happens while the car is nearly still, no shield is on and no help popup is
					// open.
					if (PlayerController.instance.health > 0 && RCC_CarControllerV3.instance.speed < 5 && PlayerController.instance.isShieldEnabled == false && GameManager.instance.popUpEnabled==false) {
						PlayerController.instance.health--;
						if (Ztype == ZombieType.DeformZ) {
							Vector3 deformPosition = new Vector3 (transform.position.x, transform.position.y + 2, transform.position.z);
							RCC_CarControllerV3.instance.DeformtEST (deformPosition, transform);
						}
					}
				} else {
					if (ZombieAnim.GetInteger ("Anim") != 0) {
						ZombieAnim.SetInteger ("Anim", 0);
					}
				}
			}
			yield return new WaitForSeconds (0.1f);
		}
	}
}
