/*
 * Reports through two public flags whether this object is inside triggers tagged ParkTriggerBack
 * and ParkTriggerFront. Leaving either trigger clears its flag.
 */
using UnityEngine;

public class CollisionManager : MonoBehaviour
{
    public bool isBackCollided;
    public bool isFrontCollided;
	// Use this for initialization
	void Start ()
    {
        isBackCollided = false;
        isFrontCollided = false;
	}
	
	// Update is called once per frame
	void Update ()
    {

	}

    void OnCollisionEnter(Collision collision)
    {
        print("collision");
    }

    void OnTriggerStay(Collider other)
    {
        if(other.tag=="ParkTriggerFront")
        {
            // The front flag is only set while the back flag is already true, so the back trigger
            // must be reached first.
            if (isBackCollided)
            {
                isFrontCollided = true;
                print("frontCollided" + isFrontCollided);
            }
        }
        if (other.tag == "ParkTriggerBack")
        {
            isBackCollided = true;
            print("BckCollided" + isBackCollided);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "ParkTriggerFront")
        {
            isFrontCollided = false;
            print("isFrontCollided" + isFrontCollided);
        }
        if (other.tag == "ParkTriggerBack")
        {
            isBackCollided = false;
            print("BckCollided" + isBackCollided);
        }
    }
}
