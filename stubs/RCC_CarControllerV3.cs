// Stand-in for RCC_CarControllerV3, the car-physics asset: a plain stand-in that reads the car's
// speed off its Rigidbody and writes dents to the log instead of deforming a mesh.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public static RCC_CarControllerV3 instance;
	public Rigidbody rigid;

	public float speed => rigid.velocity.magnitude * 3.6f;

	void Awake ()
	{
		instance = this;
		rigid = GetComponent<Rigidbody> ();
	}

	public void DeformtEST (Vector3 point, Transform by) => Debug.Log ("dent at " + point + " by " + by.gameObject.name);
}
