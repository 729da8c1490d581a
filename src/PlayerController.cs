/*
 * Holds the player vehicle's health and power-up flags and reacts to collisions with zombies.
 * Start reads selectedPart to pick the upgraded or plain body and scales health. Update mirrors
 * health into GameManager's health bar and marks the level failed at zero. OnCollisionEnter
 * collects power-up zombies or damages enemy zombies. The diffuse flag from one power-up lets the
 * car hurt blaster, fire and deform zombies, and a deform hit uses it up.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    GameObject playerHealthImg;

    public float health;
    public float maxhealth;

    public bool isShieldEnabled;
    public bool isDiffuseEnable;
    public bool isNitroEnabled;
    public static PlayerController instance;
	public GameObject FrontBfrUpgrade;
	public GameObject AfterUpgrade;
    public bool isUpgraded;
    void Start()
    {
        instance=this;
		print ("selectedPart"+PlayerPrefs.GetInt ("selectedPart"));
		// A saved selectedPart of 2 means the upgrade is fitted; any other value, including a
		// missing key, gives the plain car.
		if (PlayerPrefs.GetInt ("selectedPart") == 2) {
			isUpgraded = true;
		} else {
			isUpgraded = false;
		}
        playerHealthImg = GameManager.instance.PlayerHealthBar;
        if (isUpgraded)
        {
			GameManager.instance.carUpgradeFilling.SetActive (true);
			AfterUpgrade.SetActive (true);
			FrontBfrUpgrade.SetActive (false);
            // Upgraded cars get 1.5 times the inspector values, so 100 health becomes 150.
            health = health * 1.5f;
            maxhealth = maxhealth * 1.5f;

        }
        else
        {
			GameManager.instance.carUpgradeFilling.SetActive (false);
			AfterUpgrade.SetActive (false);
			FrontBfrUpgrade.SetActive (true);
        }


    }
    void Update()
    {
        // Fill is the health fraction, so 75 of 150 gives 0.5. maxhealth must not be zero.
        playerHealthImg.GetComponent<UnityEngine.UI.Image>().fillAmount = health / maxhealth;
        // Checks for exactly zero, and keeps setting islevelFail every frame while health stays
        // there.
        if (health == 0)
        {
            print("levelfail");
            GameManager.instance.islevelFail = true;
        }

    }
    void shielDisabler()
    {
        isShieldEnabled = false;
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "PZombie")
        {

            // Both tags expect a colliderScript on the hit object that points to its Enemy.
            Enemy enm = collision.gameObject.GetComponent<colliderScript>().enemy;
            enm.collectPower();
            if (enm.Ztype == ZombieType.HealthPZ)
            {
                print("helathPowerUp");
                GameObject particle = Instantiate(Allparticles.instance.HealthPowerUpParticle, transform.position + new Vector3(0f, -0.5f, 0f), Quaternion.identity);
                // Parenting the particle makes it follow the car until it is destroyed two seconds
                // later.
                particle.transform.parent = transform;
                Destroy(particle, 2f);
                health = health+ 50;
                print("health" + health);
            }

            if (enm.Ztype ==  ZombieType.DiffusePZ)
            {
                print("DiffusePZPowerUp");
                isDiffuseEnable = true;
            }
            if (enm.Ztype == ZombieType.NitroPZ)
            {
                print("NitroPZ");
        
            }
            if (enm.Ztype == ZombieType.ShieldPZ)
            {
                print("ShieldPZ");
                isShieldEnabled = true;
            }
            if (enm.Ztype == ZombieType.TimePZ)
            {
                print("TimePZ");
                GameObject particle = Instantiate(Allparticles.instance.TimePowerUpParticle, transform.position + new Vector3(0f, -0.5f, 0f), Quaternion.identity);
                particle.transform.parent = transform;
                Destroy(particle, 2f);
                // Adds 60 seconds to the level's time limit.
                GameManager.instance.time_to_complete = GameManager.instance.time_to_complete + 60f;
            }
            // Turning off the collider stops the same power-up from being collected again on a
            // later contact.
            collision.gameObject.GetComponent<Collider>().enabled = false;

        }

        if (collision.gameObject.tag == "EnemyZombie") 
        {

            Enemy enm = collision.gameObject.GetComponent<colliderScript>().enemy;
            if (enm.Ztype == ZombieType.BlasterZ)
            {
                print("BlasterZ");
                if (!isDiffuseEnable)
                {
                    print("levelfail");
                }
                else
                {
                    enm.HealthReduce();
                }
            }
            if (enm.Ztype == ZombieType.FireZ)
            {
                print("FireZ");
                if (!isDiffuseEnable)
                {
                    Instantiate(Allparticles.instance.hitfireParticle, collision.contacts[0].point, Quaternion.identity);
                    print("levelfail");
                }
                else
                {
                    enm.HealthReduce();
                }
            }
		   if (enm.Ztype == ZombieType.DeformZ)
		   {
			   print("FireZ");
			   if (!isDiffuseEnable)
			   {
				   Instantiate(Allparticles.instance.hitfireParticle, collision.contacts[0].point, Quaternion.identity);
				   print("levelfail");
			   }
			   else
			   {
				   enm.HealthReduce();
				   // A deform zombie uses up the diffuse power-up after one hit, unlike blaster
				   // and fire zombies.
				   isDiffuseEnable = false;

			   }
		   }
            if (enm.Ztype == ZombieType.NormalEnenmy)
            {
				// Pushes the zombie along the car's travel direction plus 1.5 times its right
				// side, all times 1200. Moving along +z with right +x gives (1800, 0, 1200).
				collision.gameObject.GetComponent<Rigidbody> ().AddForce ((RCC_CarControllerV3.instance.rigid.velocity.normalized+RCC_CarControllerV3.instance.transform.right*1.5f)  * 1200);
                // The isdead check keeps a dead zombie from taking more damage on repeat contacts.
                if (!enm.isdead)
                {
                    enm.HealthReduce();
                    print("healthreduce" + isDiffuseEnable);
                }
            }
            if (enm.Ztype == ZombieType.RunnerZ)
            {
                print("NormalEnenmy");
            
                if (!enm.isdead)
                {
                    enm.HealthReduce();
                    print("healthreduce" + isDiffuseEnable);
                }
            }
        }
    }
}
