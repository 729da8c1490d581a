/*
 * Base class holding zombie health and attack state, with empty virtual hooks that subclasses
 * override.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public bool Attcking = false;
	public bool isdead = false;
	public ZombieType Ztype;
	public float ReducinghealthPower;
	public float healthValue;
	public float maxHealth;

	public virtual void HealthReduce(){

	}

	public virtual void collectPower(){

	}
}
