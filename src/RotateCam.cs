/*
 * Turns the object slowly about its vertical axis at 6 degrees per second.
 */
using UnityEngine;

public class RotateCam : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {
    

        transform.RotateAround(transform.position, Vector3.up, 6 * Time.deltaTime);
    }
}
