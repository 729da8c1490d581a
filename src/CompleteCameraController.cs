using UnityEngine;

public class CompleteCameraController : MonoBehaviour {
	public GameObject player;


	private Vector3 offset;

	// Use this for initialization
	void Awake () {
		player = GameManager.instance.cars [PlayerPrefs.GetInt ("SelectedCar")-1];
		offset = transform.position - player.transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		print ("offsetX" + offset.x);
		transform.position = player.transform.position + offset;
		transform.LookAt(player.transform);
	}
}
