/*
 * Drives a standard zombie that roams waypoints taken from pathparent's children. It chases the
 * nearer "TargetPoint" when its target comes within 10 units and goes back to roaming beyond 20.
 * Two coroutines run for its whole life: navigation updates the chase destination every second,
 * and checkAttack, driven by the Attcking flag a trigger sets, turns toward the player and drains
 * player health every half second. A car hit disables the collider and puts the zombie in a coma
 * until Rebirth, three seconds later, restores speed and collision.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ZombieMovement : Enemy
{
    public Transform[] refPoints;
    Transform Goal;
    NavMeshAgent agent;
    public bool isfollowpath;
    Animator ZombieAnim;
    Transform target;
    GameObject[] targetpoints;
    public GameObject health;
    public Transform pathparent;
    float InitSpeed;
    bool isinComa;
    private void Start()
    {
        // Waypoints come from pathparent's children in hierarchy order and replace any inspector
        // array. This must run before Goal reads refPoints[0], which needs at least one child.
        refPoints = new Transform[pathparent.childCount];
        for (int i = 0; i < pathparent.childCount; i++)
        {
            refPoints[i] = pathparent.GetChild(i);
        }
        isfollowpath = true;
        Goal = refPoints[0];
        agent = GetComponent<NavMeshAgent>();
        ZombieAnim = GetComponent<Animator>();
        targetpoints = GameObject.FindGameObjectsWithTag("TargetPoint");
        target = targetpoints[Random.Range(0, targetpoints.Length)].transform;
        StartCoroutine(checkAttack());
        StartCoroutine(navigation());
        // Read after agent is assigned, because Rebirth restores this speed after a hit sets it to
        // zero.
        InitSpeed = agent.speed;

        // Level 0 to 3 multiplies health by 1 to 4, and any other value by 5.
        if (PlayerPrefs.GetInt("DiffLevel") == 0)
        {
            maxHealth = maxHealth;
        }
        else if (PlayerPrefs.GetInt("DiffLevel") == 1)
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

        if (healthValue <= 0 && !isdead)
        {
            print("playerDied");
            EnemyDead();
        }

        if (agent.remainingDistance < 2 && isfollowpath)
        {

            Goal = refPoints[Random.Range(0, refPoints.Length)];
            agent.destination = Goal.position;

        }
        if (Vector3.Distance(transform.position, target.transform.position) < 10)
        {
            isfollowpath = false;

        }

        else if (Vector3.Distance(transform.position, target.transform.position) > 20 && !isfollowpath)
        {
            isfollowpath = true;
            Goal = refPoints[Random.Range(0, refPoints.Length)];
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
        GameManager.instance.TargetCompleted++;
        // Pays 200 coins on a first play of the level and 50 on replays.
        if(!GameManager.instance.levelAlreadyPlayed)
        {
            GameManager.instance.Coins += 200;
        }
        else
        {
            GameManager.instance.Coins += 50;
        }
        agent.speed = 0f;
        ZombieAnim.SetInteger("Anim", 2);
        print("dead annim played");
        Destroy(this.gameObject, 5f);
    }

    public override void HealthReduce()
    {
        print("collision");
        agent.speed = 0f;
        ZombieAnim.SetInteger("Anim", 2);
        // Disabling the collider and setting isinComa keep repeated hits from counting until
        // Rebirth re-enables both.
        GetComponent<Collider>().enabled = false;
        print("collider"+ GetComponent<Collider>().enabled);
        if (healthValue > 0 && RCC_CarControllerV3.instance.speed>10 && !isinComa)
        {
            isinComa = true;
            if (healthValue > PlayerPrefs.GetInt("SelectedCar"))
            {
                // Damage is the stored SelectedCar value, plus one only when the car is upgraded
                // and power is enabled, so health 30 with SelectedCar 2 drops to 28, or 27 under
                // power.
                if (!PlayerController.instance.isUpgraded)
                {
                    print("health reducing");
                    healthValue = healthValue - PlayerPrefs.GetInt("SelectedCar");
                }else if (GameManager.instance.isPowerEnable)
                {
                    healthValue = healthValue - (PlayerPrefs.GetInt("SelectedCar") + 1);
                }
                else
                {
                    healthValue = healthValue - PlayerPrefs.GetInt("SelectedCar");
                }

            }
            else
            {
                healthValue = 0;
            }

            health.transform.localScale = new Vector3(healthValue / maxHealth, 1f, 1f);
        }

        // At zero health no Rebirth is scheduled, so the zombie stays disabled while Update runs
        // EnemyDead.
        if (healthValue > 0)
        {
            Invoke("Rebirth", 3f);
        }
    }

    public void Rebirth()
    {
        GetComponent<Collider>().enabled = true;
        isinComa = false;
        ZombieAnim.SetInteger("Anim", 0);
        agent.speed = InitSpeed;
        // Clearing Attcking ends any attack that was under way when the hit landed, until the
        // trigger reports contact again.
        Attcking = false;
    }
    IEnumerator checkAttack()
    {
        while (true)
        {
            if (!isdead)
            {
                if (Attcking)
                {
                    Vector3 playerpos = GameObject.FindGameObjectWithTag("Player").transform.position;
                    // Flattening the target height keeps LookAt turning only about the vertical
                    // axis.
                    playerpos.y = transform.position.y;
                    transform.LookAt(playerpos);
                    // Attack animation 1 starts only while the level is still in play, and never
                    // over state 2, the hit and death pose.
                    if (ZombieAnim.GetInteger("Anim") != 1 && !GameManager.instance.islevelFail && !GameManager.instance.islevelCompleted && ZombieAnim.GetInteger("Anim") != 2)
                    {
                        ZombieAnim.SetInteger("Anim", 1);
                    }
                    // Each half-second tick removes one player health point while the car is
                    // nearly stopped (below 5), the shield is off and no popup is showing, which
                    // is about two points a second.
                    if (PlayerController.instance.health > 0 && RCC_CarControllerV3.instance.speed < 5 && !PlayerController.instance.isShieldEnabled && !GameManager.instance.popUpEnabled)
                    {
                        print("NormalCollided");
                        PlayerController.instance.health--;

                    }
                }
                else
                {
                    // Outside an attack, the idle state 0 is restored, again leaving state 2
                    // untouched.
                    if (ZombieAnim.GetInteger("Anim") != 0 && ZombieAnim.GetInteger("Anim") != 2)
                    {
                        ZombieAnim.SetInteger("Anim", 0);
                    }
                }
            }
            yield return new WaitForSeconds(.5f);
        }
    }


}
