/*
 * Looks up the PowerUpZombie component on the assigned parent object once, when the scene starts.
 */
using UnityEngine;

public class PowerUpCollision : MonoBehaviour {
public GameObject parent;
public PowerUpZombie Pz;
	// Use this for initialization
	void Start () {
	 Pz=parent.GetComponent<PowerUpZombie>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
