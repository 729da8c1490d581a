/*
 * Runs a car-selection menu that keeps a 1-based car index, shows the matching car and spec
 * objects, and switches the buy, select, lock and upgrade controls from PlayerPrefs flags.
 * Ownership is stored per car as "CarStatus"+index (0 locked, 1 owned), the upgrade as
 * "CarupgareStatus"+index, and coins as "totalcoins", which buying and upgrading reduce. Next and
 * prev first reset to the normal view through normalCar, then move the index and redraw with
 * UpdateTruck. The chosen car goes to "SelectedCar" and the shown part (1 normal, 2 upgraded) to
 * "selectedPart"; a short balance opens the store through Menu.instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarSelection : MonoBehaviour {
    public Text TotalCoins;
    //adv btn
    public Image normalBtn, Advanced;
    public Sprite normalBtn1, normalBtn2, Advanced1, Advanced2;
    /// <summary>
    /// Every array below is read at index-1, so car 3 uses element 2.
    /// </summary>
    int index = 1;
    /// <summary>
    /// Assigned in Start, not Awake, so it stays unset until this object's Start has run.
    /// </summary>
    public static CarSelection instance;
    /// <summary>
    /// Cars and specs are paired by position; hideCars walks Cars.Length, so specs needs at least
    /// as many entries.
    /// </summary>
    public GameObject[] Cars;
    public GameObject[] specs;
    /// <summary>
    /// CarsUpgrade holds each car's upgraded look and carbfupgrade its normal look, both read at
    /// index-1.
    /// </summary>
    public GameObject[] CarsUpgrade;
    public GameObject[] carbfupgrade;

    public int[] TruckCost;

    public GameObject buy, select, upbtn, downBtn, upgradebtn, upgradeCoinBg, coinsCostText;
    public GameObject LockButton;

    public Text CoinsText,upgradeCoinsText;
    public int[] CarCost;

    public int[] CarUpgradeCost;
    bool isupgradedclicked = false;

    void Start()
    {
        hideCars();
        instance = this;
        // A missing key reads as 0, so car 1 becomes owned on the first run.
        if (PlayerPrefs.GetInt("CarStatus1") == 0)
        {
            PlayerPrefs.SetInt("CarStatus1", 1);
        }

		// Restores the saved car before selectedPart is reset to the normal part.
		ShowCarSel();
     
		PlayerPrefs.SetInt ("selectedPart",1);
    }

	void Update()
	{
		// Re-reads the balance every frame, so a purchase shows at once.
		TotalCoins.text = PlayerPrefs.GetInt ("totalcoins").ToString();
	}

    void hideCars()
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            Cars[i].gameObject.SetActive(false);
            specs[i].gameObject.SetActive(false);
        }
    }

    

    /// <summary>
    /// Sets the tab sprites for the normal view; Hil8AdancedBtn sets the opposite pair.
    /// </summary>
    public void Hil8normalBtn()
    {
        normalBtn.GetComponent<Image>().sprite = normalBtn1;
        Advanced.GetComponent<Image>().sprite = Advanced2;
    }
    public void Hil8AdancedBtn()
    {
        normalBtn.GetComponent<Image>().sprite = normalBtn2;
        Advanced.GetComponent<Image>().sprite = Advanced1;
    }
    
    public void normalCar()
    {
        Hil8normalBtn();
        CarsUpgrade[index-1].gameObject.SetActive(false);
        carbfupgrade[index - 1].gameObject.SetActive(true);
        upgradebtn.gameObject.SetActive(false);
        upgradeCoinBg.gameObject.SetActive(false);
        // Select is shown and the lock hidden only for an owned car; otherwise those controls keep
        // their current state.
        if (PlayerPrefs.GetInt("CarStatus"+index) == 1)
        {
            select.gameObject.SetActive(true);
            LockButton.SetActive(false);
            upgradeCoinsText.gameObject.SetActive(false);
        }
        isupgradedclicked = false;
        PlayerPrefs.SetInt("selectedPart", 1);
    }

    public void upgradeCar()
    {
       
      
        UpGradeCar();

    }

    public void ShowCarSel()
    {
        // Falls back to car 1 when no car has been saved.
        index = PlayerPrefs.GetInt("SelectedCar", 1);
        UpdateTruck();
    }
    public void  Next()
    {
        normalCar();
        // The bound is fixed at 5, so the arrays need at least five entries; at car 5 Next only
        // resets the view.
        if (index < 5)
        {
            index++;
            UpdateTruck();
			print ("next");
        }
    }

    public void prev()
    {
        normalCar();
        if (index > 1)
        {
            index--;
			print ("prev");
            UpdateTruck();
        }
    }

    void UpGradeCar()
    {
        // Unowned cars are ignored; an owned car shows its upgraded model, then either the upgrade
        // price and lock (unpaid) or select with part 2 recorded (paid).
        if (PlayerPrefs.GetInt("CarStatus" + index) == 1)
        {
            CarsUpgrade[index-1].gameObject.SetActive(true);
            carbfupgrade[index-1].gameObject.SetActive(false);
			if (PlayerPrefs.GetInt("CarupgareStatus" + index) == 0) {
				Hil8AdancedBtn ();
				upgradebtn.gameObject.SetActive (true);
				upgradeCoinBg.SetActive (true);
				select.gameObject.SetActive (false);
				LockButton.SetActive (true);
                upgradeCoinsText.gameObject.SetActive(true);
				upgradeCoinsText.text = CarUpgradeCost [index - 1].ToString ();
			} else {
				PlayerPrefs.SetInt ("selectedPart", 2);
				upgradebtn.gameObject.SetActive (false);
				upgradeCoinBg.SetActive (false);
				select.gameObject.SetActive (true);
				LockButton.SetActive (false);
                upgradeCoinsText.gameObject.SetActive(false);
				isupgradedclicked = true;
			}
        }
    }
    public void UpdateTruck()
    {
        Hil8normalBtn();
        // Only stored values 0 and 1 change the buttons. For example, CarStatus2 = 0 shows buy
        // with CarCost[1].
        if (PlayerPrefs.GetInt("CarStatus"+index) == 0)
        {
            buy.gameObject.SetActive(true);
            select.gameObject.SetActive(false);
            LockButton.SetActive(true);
            coinsCostText.SetActive(true);
            CoinsText.text = CarCost[index - 1].ToString();

        }
        else if(PlayerPrefs.GetInt("CarStatus" + index) == 1)
        {
            buy.gameObject.SetActive(false);
            select.gameObject.SetActive(true);
            LockButton.SetActive(false);
            coinsCostText.SetActive(false);
        }
        // Hides every car first, so only the one at index-1 stays visible.
        hideCars();
        Cars[index - 1].gameObject.SetActive(true);
        specs[index - 1].gameObject.SetActive(true);
    }
    
    public void selectCar()
    {
		print ("selectcar");
        // Unowned cars can't be chosen; an owned one is saved before the level menu opens.
        if (PlayerPrefs.GetInt("CarStatus" + index) == 1)
        {
            PlayerPrefs.SetInt("SelectedCar", index);

            Menu.instance.showLevelsection();
        }        

    }

    public void upgradeBtn()
    {
        // With 500 coins and an upgrade cost of 300, the flag is set, 200 coins remain, and
        // UpGradeCar redraws the car as upgraded.
        if (PlayerPrefs.GetInt("totalcoins") >= CarUpgradeCost[index - 1])
        {
            PlayerPrefs.SetInt("CarupgareStatus" + index, 1);
            PlayerPrefs.SetInt("totalcoins", PlayerPrefs.GetInt("totalcoins") - CarUpgradeCost[index - 1]);

            UpGradeCar();
        }
        else
        {
            print("NoMoney");
            Menu.instance.Gostore();
        }
    }
    public void BuyCar()
    {
        // The check uses >=, so an exact balance buys the car and leaves 0 coins; UpdateTruck then
        // shows select instead of buy.
        if (PlayerPrefs.GetInt("totalcoins") >= CarCost[index-1])
        {
            PlayerPrefs.SetInt("CarStatus" + index, 1);
            PlayerPrefs.SetInt("totalcoins", PlayerPrefs.GetInt("totalcoins") - CarCost[index - 1]);

            UpdateTruck();
        }
        else
        {
            print("NoMoney");
            Menu.instance.Gostore();
        }
    }

   void lockAllCars()
    {
        // Writes 0 to the CarStatus keys numbered 0 through Cars.Length-2.
        for (int i= 0; i < Cars.Length-1; i++)
        {
            PlayerPrefs.SetInt("CarStatus" + i, 0);
        }
    }
    void UnlockAllCars()
    {
        for (int i = 0; i < Cars.Length-1; i++)
        {
            PlayerPrefs.SetInt("CarStatus" + i, 1);
        }
    }
  

   
}
