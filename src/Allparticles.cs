/*
 * Exposes particle objects through a static instance, set in Awake to the last one awoken.
 */
using UnityEngine;

public class Allparticles : MonoBehaviour
{
	public static Allparticles instance;
	public GameObject HealthPowerUpParticle;
	public GameObject TimePowerUpParticle;
	public GameObject hitfireParticle;

	void Awake ()
	{
		instance = this;
	}
}
