/*
 * Drives a tougher zombie that roams random NavMesh waypoints and switches to chasing the nearer
 * of two "TargetPoint" objects when its target is within 15 units. Start scales health by the
 * stored difficulty. Update handles death and the switch between roaming and chasing, and the
 * navigation coroutine refreshes the chase destination once per second. Car hits go through
 * HealthReduce, which shrinks the health bar and schedules Rebirth while health remains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class RunnerZombie : Enemy
{
    public Transform[] refPoints;
    Transform Goal;
    NavMeshAgent agent;
    public bool isfollowpath;
    Animator ZombieAnim;
    Transform target;
    GameObject[] targetpoints;
    public GameObject health;


    private void Start()
    {
        isfollowpath = true;
        Goal = refPoints[0];
        agent = GetComponent<NavMeshAgent>();
        ZombieAnim = GetComponent<Animator>();
       targetpoints = GameObject.FindGameObjectsWithTag("TargetPoint");
        // This line needs at least one object tagged "TargetPoint", and navigation reads entries 0
        // and 1, so at least two must exist.
        target = targetpoints[Random.Range(0, targetpoints.Length)].transform;
        StartCoroutine(navigation());

        // Difficulty multiplies the inspector health: levels 0 to 3 give x1 to x4 and any other
        // value x5, so a base of 10 at level 2 becomes 30.
        if (PlayerPrefs.GetInt("DiffLevel") == 0)
        {
            maxHealth = maxHealth;
        }else if (PlayerPrefs.GetInt("DiffLevel") == 1)
        {
            maxHealth = maxHealth * 2;

        }
        else if (PlayerPrefs.GetInt("DiffLevel") == 2)
        {
            maxHealth = maxHealth * 3;
        }
        else if (PlayerPrefs.GetInt("DiffLevel") == 3)
        {
            maxHealth = maxHealth * 4;
        }
        else
        {
            maxHealth = maxHealth * 5;
        }
        healthValue = maxHealth;
    }

    private void Update()
    {

        // The isdead check limits EnemyDead, and its coin award, to a single call, because
        // EnemyDead sets isdead.
        if (healthValue <= 0 && !isdead)
        {
            print("playerDied");
            EnemyDead();
        }
        if (agent.remainingDistance <2)
        {
            Goal = refPoints[Random.Range(0, refPoints.Length)];
            agent.destination = Goal.position;
            
        }

        if (!isdead)
        {
            
        }
        
        // Chasing starts under 15 units, but roaming resumes only beyond 30, so the zombie does
        // not flip between modes around a single distance.
        if (Vector3.Distance(transform.position,target.transform.position)<15)
        {
            isfollowpath = false;
        
        }

       else  if (Vector3.Distance(transform.position, target.transform.position) > 30 && !isfollowpath)
        {
            isfollowpath = true;
            Goal = refPoints[Random.Range(0, refPoints.Length)];
        }
       if (!isfollowpath)
        {
            Vector3 refpos;
            for (int i = 0; i < refPoints.Length-1; i++)
            {
                if (i>0 && Vector3.Distance(target.transform.position, refPoints[i + 1].position) > Vector3.Distance(target.transform.position, refPoints[i].position))
                {
                    refpos = refPoints[i + 1].position;
                }
            }
        }
    }

    IEnumerator navigation()
    {
        while (true)
        {
            if (!isfollowpath)
            {
                if (Vector3.Distance(transform.position, targetpoints[0].transform.position) > Vector3.Distance(transform.position, targetpoints[1].transform.position))

                {
                    target = targetpoints[1].transform;
                }
                else
                {
                    target = targetpoints[0].transform;
                }
                agent.destination = target.position;
            }
            yield return new WaitForSeconds(1f);

        }
    }

    public void AttackAnim()
    {
    }

    public void EnemyDead()
    {
        isdead = true;
        agent.speed = 0f;
        ZombieAnim.SetInteger("Anim", 2);
        print("dead annim played");
        // Awards 500 coins the first time a level is played and 100 on replays.
        if (!GameManager.instance.levelAlreadyPlayed)
        {
            GameManager.instance.Coins += 500;
        }
        else
        {
            GameManager.instance.Coins += 100;
        }
        GameManager.instance.TargetCompleted++;
        Destroy(this.gameObject, 5f);
    }
    public override void HealthReduce()
    {
        print("collision");
        agent.speed = 0f;
        ZombieAnim.SetInteger("Anim", 2);

        // A hit only counts when the car moves faster than 10. Damage equals the stored
        // SelectedCar value, floored at zero, so health 30 hit with SelectedCar 4 leaves 26 and
        // scales the bar to 26/30 of full width.
        if (healthValue > 0 && RCC_CarControllerV3.instance.speed > 10)
        {
            if (healthValue > PlayerPrefs.GetInt("SelectedCar"))
            {
                healthValue = healthValue - PlayerPrefs.GetInt("SelectedCar");

            }
            else
            {
                healthValue = 0;
            }

            health.transform.localScale = new Vector3(healthValue / maxHealth, 1f, 1f);
        }

        // A zombie with health left stands up again after two seconds. At zero it stays down and
        // Update calls EnemyDead.
        if (healthValue >0)
        {
            Invoke("Rebirth", 2f);
        }
    }

    public void Rebirth()
    {
        // Rebirth arrives through a delayed Invoke, so it can run after death and must do nothing
        // then.
        if (isdead)
            return;

        ZombieAnim.SetInteger("Anim", 3);
        if (ZombieAnim.GetInteger("Anim") == 3)
        {
            agent.speed = 6;
        }
    }

    IEnumerator checkAttack()
    {
        while (true)
        {
            if(Attcking)
            {
                
            }
            yield return new WaitForSeconds(1f);
        }
    }


}
