/*
 * Runs the power meter, which is shown only when the selected car's saved upgrade status is 1. It
 * refills while power is off and drains while power is on.
 */
using UnityEngine.UI;
using UnityEngine;

public class fillingscript : MonoBehaviour
{
    public Image fillBar;
    public Image emptyingBar;
    public static fillingscript instance;
    public GameObject fillsetup;
    bool increase;
    public float value;
    // Use this for initialization
    void Start()
    {
        instance = this;
      fillsetup.SetActive(false);
        if (PlayerPrefs.GetInt("CarupgareStatus"+ PlayerPrefs.GetInt("SelectedCar")) == 1)
        {
            fillsetup.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        print("power" + GameManager.instance.isPowerEnable);
        if (value<1 && !GameManager.instance.isPowerEnable)
        {
            // A refill rate of 0.1 per second takes an empty bar to full in 10 seconds, while
            // draining at 0.03 per second empties a full one in about 33.
            value = Mathf.Clamp(value + (Time.deltaTime*.1f),0,1);
        }

        if (GameManager.instance.isPowerEnable)
        {
            value = Mathf.Clamp(value - (Time.deltaTime * .03f), 0, 1);
        }
        // Power switches off two seconds after the meter reaches zero.
        if (value <= 0 && GameManager.instance.isPowerEnable)
        {
            Invoke("disablePower", 2f);
        }

        fillBar.fillAmount = value;
    }

    public void disablePower()
    {
        GameManager.instance.isPowerEnable = false;
    }

}
