using UnityEngine;

/// <summary>
/// Level completed camera: once GameManager sends LCAnim it circles the player's car.
/// </summary>
public class OrbitCam : MonoBehaviour
{
	bool orbiting;

	void LCAnim ()
	{
		orbiting = true;
	}

	void Update ()
	{
		if (orbiting) {
			Transform car = RCC_CarControllerV3.instance.transform;
			transform.RotateAround (car.position, Vector3.up, 30 * Time.deltaTime);
			transform.LookAt (car);
		}
	}
}
