/*
 * Passes trigger contact to the parent's Enemy: any collider entering sets Attcking true and any
 * collider leaving sets it false, with no filter on what it is.
 */
using UnityEngine;

public class colliderScript : MonoBehaviour
{
    public GameObject  parent;
    public Enemy enemy;
    // Use this for initialization
    void Start()
    {
        enemy = parent.GetComponent<Enemy>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        print("tigr");
        enemy.Attcking = true;
    }
    

    void OnTriggerExit(Collider other)
    {
        print("tigr");
        enemy.Attcking = false;
    }
}
