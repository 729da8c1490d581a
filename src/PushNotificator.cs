/*
 * Connects the game to OneSignal push notifications. Start initialises the service with
 * HandleNotification as the callback and subscribes imtester to a tester event, which OnDestroy
 * unsubscribes. Incoming payloads can grant coins or unlock trains through PlayerPrefs, and
 * setPushTag forwards key-value tags to OneSignal. The local-notification section only picks
 * random messages and keeps a stored counter.
 */
using UnityEngine;
using System.Collections.Generic;


public class PushNotificator : MonoBehaviour
{

    #region Static variables
    public static string PushTag = string.Empty;

    private static string localNotifText = "Lives full - Come back to Pastry Mania..!";

    private static int wklyNotificationID = 0;
    static string[] localNotifList = new string[]{
                                                                   "Yummy, Tasty, Delicious Pastries awaits you!",
                                                                   "Come back to Pastry Mania and play the next level!",
                                                                   "We miss you @ Pastry Mania",
                                                                   "Get ready to conquer Pastry World! Play Now!",
                                                                   };


    #endregion
    #region Private fields

    private string notificationText = "Pushwoosh is not initialized";
    #endregion

    #region Unity methods

    void Start()
    {
        OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
        OneSignal.EnableVibrate(false);
        OneSignal.EnableInAppAlertNotification(false);
        // OnDestroy removes this handler with a fresh delegate, which works because delegates for
        // the same method and target compare equal.
        GameConfigs2015.TesterEventIm += new GameConfigs2015.TesterIam(imtester);
    }

    void OnDestroy()
    {
        GameConfigs2015.TesterEventIm -= new GameConfigs2015.TesterIam(imtester);
    }
    #endregion
    /// <summary>
    /// Records the tester flag as the tag "testertimuz", with "1" for testers and "0" otherwise.
    /// </summary>
    void imtester(bool iam)
    {
        if (iam)
        {
            Debug.Log("I'm tester..");
            setPushTag("testertimuz", "1");

        }
        else
        {
            Debug.Log("I'm Not tester..");
            setPushTag("testertimuz", "0");
        }

    }

    static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        print("GameControllerExample:HandleNotification:message" + message);
        if (additionalData != null)
        {
            if (additionalData.ContainsKey("discount"))
            {
             
            }
            else if (additionalData.ContainsKey("actionSelected"))
            {
 
            }
        }
        // Rewards apply only when the payload has data and isActive is false. Every other case,
        // including a null payload, only logs.
        if ((additionalData != null) && (!(isActive)))
        {
            if (additionalData.ContainsKey("coins"))
            {
                int coins = int.Parse(additionalData["coins"].ToString());

                // Adds the pushed amount to the stored coin total, so a stored 300 plus a "coins"
                // value of 50 saves 350.
                PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable) + coins);
                gameConfigs.mee.jarToast(additionalData["coins"].ToString() + " Coins added successfully..");
            }
            if (additionalData.ContainsKey("train"))
            {
                int train;
                string sTrains = PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString, "1000000000");
                // The unlock string holds one character per train. The index must parse and fall
                // inside the string, so with the default length of 10 only 0 to 9 are accepted.
                if (int.TryParse(additionalData["train"].ToString(), out train) && train >= 0 && train < sTrains.Length)
                {
                    // Overwrites one character with "1", so train 3 turns "1000000000" into
                    // "1001000000".
                    PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, sTrains.Remove(train, 1).Insert(train, "1"));
                    Debug.Log("trains push data " + PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
                }
            }
        }

        else
        {

            Debug.Log("Push Opened" + "=" + "additiondataw" + "=" + additionalData + " isActive" + "=" + isActive);
        }

    }


    // Setting Notification Tag
    public static void setPushTag(string key, string value)
    {

        OneSignal.SendTag(key, value);
    }
    #region Local notifications
    public static void ShowLocalNotification(int seconds)
    {
        ClearLocalNotifications();


        // Calls ShowwklylNotification five times with offsets of 3, 6, 9, 12 and 15 days in
        // seconds, from 259200 up to 1296000.
        for (int i = 1; i < 6; i++)
        {
            ShowwklylNotification(i * 3 * 24 * 60 * 60);
        }
    }
    public static void ClearLocalNotifications()
    {
    }

    public static void ShowwklylNotification(int seconds)
    {
        int rnd = Random.Range(0, localNotifList.Length);
        Debug.Log("----wklyNotification rnd::" + rnd);
        // A saved ID replaces the static value, and the value is then written back, so the key
        // always exists after the first call.
        if (PlayerPrefs.HasKey("wklyNotificationID"))
        {
            wklyNotificationID = PlayerPrefs.GetInt("wklyNotificationID");
        }

        PlayerPrefs.SetInt("wklyNotificationID", wklyNotificationID);
    }
    #endregion Local notifications
}
