/*
 * Reports one-time install milestones as Facebook SDK app events. LogLogin is a coroutine that
 * initializes the SDK if needed and stores the first play date in PlayerPrefs on the first run. It
 * then logs a played-on-day event for each day threshold the elapsed time has reached. LogIAPSpent
 * adds to a stored spending total and logs first-purchase and spent-over events. Every event
 * passes through IsUniqueEntry, whose PlayerPrefs flag lets each name be sent at most once, and
 * none are sent in the editor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
///
///RULE
/// - Leave _FIRST_DATE_Y_ , _FIRST_DATE_M_ , _FIRST_DATE_D_ as the key
/// - Do not use the first prefix of things used in this class
///
public class PostInstallEvent {

    static bool init = false;
    static void OnInitComplete()
    {
        init = true;
        FB.ActivateApp();
    }
    public static IEnumerator LogLogin()
    {
        // When the SDK is not ready, the coroutine calls Init and yields at each end of frame
        // until OnInitComplete sets init, then unregisters the handler.
        if (FB.IsInitialized == false)
        {
            FB.OnInitComplete += OnInitComplete;
            init = false;
            FB.Init(OnInitComplete, null);

            while (init==false)
            {
                yield return new WaitForEndOfFrame();
            }
            FB.OnInitComplete -= OnInitComplete;
        }
        Debug.Log("PostInstallEvent Init!");
        ///    
        /// Check if first time playing
        ///
        bool FirstTimePlaying =(PlayerPrefs.GetInt("FIRST_TIME_PLAYING",1)==1)?true:false;
        // The flag is cleared on every run, so the first-date keys below are written only when it
        // still held its default of 1.
        PlayerPrefs.SetInt("FIRST_TIME_PLAYING", 0);
        if (FirstTimePlaying)
        {
            //first time
            System.DateTime today = System.DateTime.Now;
            PlayerPrefs.SetInt("_FIRST_DATE_Y_", today.Year);
            PlayerPrefs.SetInt("_FIRST_DATE_M_", today.Month);
            PlayerPrefs.SetInt("_FIRST_DATE_D_", today.Day);
        }
        // These read back the date stored on the first run.
        int iY = PlayerPrefs.GetInt("_FIRST_DATE_Y_", 0);
        int iM = PlayerPrefs.GetInt("_FIRST_DATE_M_", 0);
        int iD = PlayerPrefs.GetInt("_FIRST_DATE_D_", 0);
        System.DateTime startDate = new System.DateTime(iY, iM, iD);

        System.DateTime todayDate = System.DateTime.Now;
        System.TimeSpan diff = todayDate - startDate;

        // Days are truncated to whole days; for example, 3 days and some hours gives 3, which logs
        // days 1, 2 and 3 below.
        int totalDaysPlay = (int)diff.TotalDays;

        //notify server about this
        if(totalDaysPlay >=0)
        {
            // Each threshold is one less than its day number because day 1 means zero elapsed
            // days; every reached threshold is logged, and IsUniqueEntry drops repeats.
            LogLoginDay(1);
        }
        if (totalDaysPlay >= 1)
        {
            LogLoginDay(2);
        }
        if (totalDaysPlay >= 2)
        {
            LogLoginDay(3);
        }
        if (totalDaysPlay >= 6)
        {
            LogLoginDay(7);
        }
        if (totalDaysPlay >=13)
        {
            LogLoginDay(14);
        }
        if (totalDaysPlay >=29)
        {
            LogLoginDay(30);
        }


    }
    /// <summary>
    /// Adds to the total amount spent and logs the spending milestones reached.
    /// </summary>
    /// <param name="spentAmount">amount spent in usd</param>
    /// 
    public static void LogIAPSpent(int spentAmount)
    {
        int total = PlayerPrefs.GetInt("_TOTAL_MUNNY_SPEND_", 0);
        total += spentAmount;
        PlayerPrefs.SetInt("_TOTAL_MUNNY_SPEND_", total);
        // Any spend counts as a purchase, so the first-purchase event goes out with the first
        // call.
        LogMadeFirstIAPPurchase();
        
        // All reached thresholds are checked each time; for example, a total rising from 15 to 55
        // logs 20 and 50, because 10 was already flagged.
        if ( total>= 10)
        {
            LogIAPSpentAmount(10);
        }
        if (total>= 20)
        {
            LogIAPSpentAmount(20);
        }
        if (total >= 50)
        {
            LogIAPSpentAmount(50);
        }
    }

    

    public static void LogMadeFirstIAPPurchase()
    {
        // Editor runs return before IsUniqueEntry, so playing in the editor sets no flags.
        if (Application.isEditor) return;
        if (IsUniqueEntry("made_first_iap_purchaseYoro")) {
            string name = "made_first_iap_purchase";
            FB.AppEvents.LogEvent(name);
        }
    }

    public static void LogCompleteTutorial()
    {
        if (Application.isEditor) return;
        if (IsUniqueEntry("LogCompleteTutorialYoro"))
        {
            string name = "completed_tutorial";
            FB.AppEvents.LogEvent(name);
        }
    }
    private static void LogIAPSpentAmount(int amt)
    {
        if (Application.isEditor) return;
        if (IsUniqueEntry("LogIAPSpentAmount_"+amt))
        {
            string name = "spent_over_" + amt;
            FB.AppEvents.LogEvent(name);
        }
    }
    private static void LogLoginDay(int day)
    {
        if (Application.isEditor) return;
        if (IsUniqueEntry("LogLoginDay" + day))
        {
            string name = "played_on_day_" + day;
            FB.AppEvents.LogEvent(name);
        }
    }
    //Some things only needs to be logged ONCE, actual
    //if it is called thrice. This is an helper code ensure 
    //function call on sent only once EVERRRR.
    static bool IsUniqueEntry(string str)
    {
        // The flag is set before returning, so the first call with a given string returns true and
        // every later call returns false.
        string name = "IsUniqueEntry__" + str;
        bool UNIQUE = (PlayerPrefs.GetInt(name, 0)==0)?true:false;
        PlayerPrefs.SetInt(name, 1);
        return UNIQUE;
    }
}
