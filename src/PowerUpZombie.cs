/*
 * Wanders a NavMesh between randomly chosen reference points. Once powerUpCollectd is set, it
 * stops, plays animation state 2 and removes itself after five seconds.
 */
using UnityEngine;
using UnityEngine.AI;

public class PowerUpZombie : Enemy
{
    public Transform[] refPoints;
    Transform Goal;
    NavMeshAgent agent;
    public bool isfollowpath;
    Animator PZombieAnim;
    public bool powerUpCollectd;


    private void Start()
    {
         isfollowpath = true;
        Goal = refPoints[0];
        agent = GetComponent<NavMeshAgent>();
        PZombieAnim = GetComponent<Animator>();
    }

    private void Update()
    {

        if (powerUpCollectd)
        {
            print("playerDied");
           collectPower();
        }
        
            // A new random waypoint is picked whenever the agent is within 2 units of its
            // destination, so the zombie keeps roaming in no fixed order.
            if (agent.remainingDistance <2 && isfollowpath)
        {
           
                Goal = refPoints[Random.Range(0, refPoints.Length)];
                agent.destination = Goal.position;
        }
    }

    public override void collectPower()
    {
        agent.speed = 0f;
        PZombieAnim.SetInteger("Anim", 2);
        Destroy(this.gameObject, 5f);
    }

}
