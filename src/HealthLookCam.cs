using UnityEngine;

/// <summary>
/// Keeps a health bar facing the main camera each frame.
/// </summary>
public class HealthLookCam : MonoBehaviour {

    public GameObject cam;
 
	// Use this for initialization
	void Start () {
        cam = GameObject.Find("RCCMainCamera");
	}
	
	// Update is called once per frame
	void Update () {
        transform.LookAt(cam.transform); 
    }
}
