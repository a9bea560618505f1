/*
 * Shows a mock newspaper front page after the city is destroyed, naming the city and the disaster
 * and adding a random joke headline and the current date. Show activates the panel and refills its
 * texts through UpdateRenderer, which Start also calls once. The "Share" command stores the city
 * and disaster in ShareManager, then ShareImage renders the main camera into the render texture,
 * crops a square from the middle of the screen, saves it and hands the saved path to ShareManager.
 * SaveTexture uses the same render-and-crop steps to place a wider snapshot on a renderer's
 * material instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System;
using System.Reflection;

using System.Collections.Generic;
using System.Diagnostics;
using Debug=UnityEngine.Debug;

public class GameOverShareMenu : MonoBehaviour
{
    public Text textDate;
    public Text textHeader;
    public Text textBody;
    public Text textImageInfo;
    public Text textMisc;
    public GameObject panelShare;
    public GameObject OpenButton;
    public UnityEngine.RenderTexture rt;
    public Renderer ren;

    [HideInInspector]
    public static GameOverShareMenu Instance;

    void Awake()
    {
        Instance = this;

        OpenButton.gameObject.SetActive(false);
        panelShare.gameObject.SetActive(false);
    }

    void Start()
    {
        UpdateRenderer();
    }

    /// <summary>
    /// Renders the main camera into rt and copies a centred rectangle onto ren's material; the
    /// width is 54% of the screen height and the height is 80% of that, so a 1920-pixel-tall screen
    /// gives 1036 by 828.
    /// </summary>
    public void SaveTexture()
    {

        int size = (int)(Screen.height * 0.54f);
        int Height = (int)(size * 0.8f);

        Texture2D photo = new Texture2D(size, Height);

        Camera.main.targetTexture = rt;
        Camera.main.Render();

        // The crop starts 15.5% up from the bottom of the screen and is centred horizontally.
        photo.ReadPixels(new Rect(Screen.width / 2 - size / 2, Screen.height * 0.155f, size, Height), 0, 0);

        // Apply uploads the copied pixels to the GPU; without it the material would not show them.
        photo.Apply();
        // The camera's target is reset so it renders to the screen again.
        Camera.main.targetTexture = null;

        ren.material.mainTexture = photo;
    }

    /// <summary>
    /// Builds every newspaper text from the current city name and disaster; the body is
    /// upper-cased, so only the header and ShareManager see the disaster's mixed-case spelling.
    /// </summary>
    public void UpdateRenderer()
    {
        string cityName = CityName.GetName();
        string disastValue = "METEOR STRIKE";
        if (NewCityStorePanelDisasters.CurrentDisaster == DISASTERS.METEOR) {
            disastValue = "Meteor Strike";
        }
        if (NewCityStorePanelDisasters.CurrentDisaster == DISASTERS.DINO) {
            disastValue = "Fire-Breathing Dinosaur";
        }
        
        textDate.text   = GetTimeString();
        textHeader.text = "The " + cityName + " Journal";
        textBody.text   = cityName.ToUpper() + " DESTROYED BY " + disastValue.ToUpper();
        textImageInfo.text = "1000 Square Miles of Devastation";
        textMisc.text = GetRandomHeadLines();
    }

    /// <summary>
    /// The D key rolls a new headline whenever this component is enabled.
    /// </summary>
    public void Update(){
        if (Input.GetKeyDown (KeyCode.D))
            this.textMisc.text = GetRandomHeadLines();
    }

    /// <summary>
    /// Reseeding from Time.time in milliseconds changes the global UnityEngine.Random state used by
    /// all other code; for example, 12.3456 seconds gives the seed 12345. The upper bound of Range
    /// is exclusive for integers, so any entry can be picked.
    /// </summary>
    public string GetRandomHeadLines(){
        UnityEngine.Random.seed = (int)(Time.time * 1000);

        List<string> headlines = new List<string>();
        headlines.Add("More cat videos are uploaded online than dog videos, study finds.");
        headlines.Add("YouTuber plays Matchy City for 8 hours straight, says he feels smarter afterwards.");
        headlines.Add("NFL players mad over their inflated Madden ratings: \"sets unrealistic expectations\"");
        headlines.Add("School Bully Not So Tough Since Being Punched in Face");
        headlines.Add("Rapper with explicit lyrics terrified as daughter begins dating man raised on his music");
        headlines.Add("Archeologists surprised to find ruins of cities mentioned in Bible, Christians say \"Duh\".");
        headlines.Add("Star player demoted to bench after ranting about practice being for non-stars.");
        headlines.Add("Athlete ($14.6M) demands new deal: 'Got family to feed'.");
        headlines.Add("U.S. programmer outsources own job to China, surfs cat videos");
        headlines.Add("Congressional Deadlock Over Whether Puppies, Kittens Cuter");
        headlines.Add("Alien Invasion Called Off After Exposure to Polka Music; \"You Know What, Never Mind\".");
        headlines.Add("Sequel to Reboot of Comic Book Adaptation Reimagined as Original Film");
        headlines.Add("Crayon Company Announces New Color: \"Invisible\"");
        headlines.Add("Onion/Grape Hybrid Invented, Called \"Grunion\"");
        headlines.Add("Man Keeps Using Word That Does Not Mean What He Thinks It Does");
        headlines.Add("Hero of New Action Movie \"Buck Wild\" Is An Actual Deer");
        headlines.Add("Drink Cactus Juice and Live to 200, Say Dietitians");
        headlines.Add("Finnish Athlete Claims World Thumb War Championship");
        headlines.Add("Too Late to Disqualify Moose Candidate, Say Mayoral Election Authorities");
        headlines.Add("Six Arrested In Hug Bust\n");
        headlines.Add("Just Playing Catch Ruled Out For 2020 Olympics");
        headlines.Add("Positive Thinking Beneficial As Long As Nothing Bad Happens");
        headlines.Add("Presidential Candidate Pledges to Wage War On Sharks");
        headlines.Add("First All-Zombie Football Team Settles on the Name \"Deadskins\"");
        headlines.Add("Nothing Much Happening, Check Back Tomorrow");
        headlines.Add("Does Your Child Glow in the Dark?");
        headlines.Add("Man's Resume Just Heavy Metal Lyrics");
        headlines.Add("All-Bird Musical To Be Called \"Epic Quail\"");
        headlines.Add("Everyone At Party Faking Text Message Conversations");
        headlines.Add("Leading Game Developer Announces Brick Laying Simulator");
        headlines.Add("NFL Quarterback Accused of Eating Last of Team's Steak");
        headlines.Add("Creative Worker Comes Up With 57 Reasons to Quit");
        headlines.Add("House cat Uprising Defeated with Laser Pointer");
        headlines.Add("Well-Behaved Cats Rewarded with Cheeseburgers");
        headlines.Add("44% of Students Unable to Name Our Supreme Galactic Overlord");
        headlines.Add("Just Eat Whatever Diet Gains Popularity");
        headlines.Add("Study: \"Yeah, That Milk in the Fridge Is Still Good.\"");
        headlines.Add("Polar Bears Dominate Canadian Hockey");
        headlines.Add("Selfies Used as Currency in Local High School");
        headlines.Add("Piano-playing Monkey \"Good but Not Great.\"");
        headlines.Add("Nobody Sure What That Sound Is");
        headlines.Add("Rain of Serpents Halts Baseball Game");
        headlines.Add("Colleges to Offer Procrastination Majors \"At Some Point\"");
        headlines.Add("New York Considering Horse-drawn Subways");
        headlines.Add("Russia Experimenting with \"Bear Cavalry\"");
        headlines.Add("Supreme Court to Rule on Unstoppable Force vs. Immovable Object");
        headlines.Add("Team of Lawyers Search for Loopholes in \"Triple Dog Dare\"");
        headlines.Add("Popularity of Whaling Surges after Release of \"Moby Dick\" Film");
        headlines.Add("Middle School Student's Father Could Beat Up Other Middle School Student's Father");
        headlines.Add("Family Dog Missing; Gone to Farm, Say Parents");
        headlines.Add("Indie Band Still Hasn't Decided on Name after 8 Years");
        headlines.Add("Souls, Mythical Artifacts Now Valid College Tuition Payments");
        headlines.Add("Cheating Scandal Rocks Professional Rock-Paper-Scissors Community");
        headlines.Add("New Airline Carries Lost Baggage from New York to Beijing in Three Weeks");
        headlines.Add("Uproar After Leak of Celebrities' Pet Photos");
        headlines.Add("Ukrainian President Demands Russian President Return His Golf Clubs");
        headlines.Add("Tea Addicts Brewing Leaves Found on the Ground");
        headlines.Add("5000-question Online Quiz Accurately Determines Your Personality Type");
        headlines.Add("Upcoming Psychic Convention A Letdown, Say Psychics");
        headlines.Add("Spider Population Thriving Under Your Bed");
        headlines.Add("Study: Breaking Mirror Found to Only Cause Six Years of Bad Luck");
        headlines.Add("Aircraft Carrier To Be Named After Fictional Superhero");
        headlines.Add("No Suspect in Parking Space Theft");
        headlines.Add("New Budget Travel Package Includes Rowboat, Bottled Water");

        return headlines[UnityEngine.Random.Range(0, headlines.Count)];
    }

    /// <summary>
    /// Handles the newspaper's own buttons; "New" repeats the same restart steps as GameOverMenu,
    /// including the switch out of a finished tutorial.
    /// </summary>
    public void OnButtonPressed (string str){
        if (str.Equals ("New")) {
            if (GameStat.ActiveGame) MixPanelHelper.TrackGameComplete();
            MixPanelHelper.TrackMenuClicked();
            if (MainMenu.SelectedMode.Contains("Tutorial") && GameStat.SimpleTutorialCompleted) {
                MainMenu.SelectedMode = "Normal";
            }
            GameManager.Clear();
            Application.LoadLevel("GameSimple");
            SoundManager.Play (SoundManager.Instance.ClipButtonClick);
        }


        if (str.Equals ("Share")) {
            // Any disaster that is neither meteor nor dinosaur is shared as the meteor, as the
            // newspaper shows it.
            ShareManager.IsCityCompeteShare = false;

            ShareManager.share_cityname = CityName.GetName();
            ShareManager.share_disaster = "Meteor Strike";
            if (NewCityStorePanelDisasters.CurrentDisaster == DISASTERS.DINO)
                ShareManager.share_disaster = "Fire-Breathing Dinosaur";

            SoundManager.Play (SoundManager.Instance.ClipButtonClick);
            ShareManager.SetOnShareComplete (OnShareCompleted);

            // The capture runs as a coroutine because it has to wait for the end of the frame
            // before reading pixels.
            StartCoroutine(ShareImage());

            MixPanelHelper.TrackStartedSharing();
        }

        if (str.Equals("Newspaper"))
        {
            this.textMisc.text = GetRandomHeadLines();
        }
    }

    /// <summary>
    /// Captures a square crop of the newspaper, saves it as an image file and shares that file.
    /// </summary>
    IEnumerator ShareImage()
    {
        // ReadPixels has to run after the frame has finished rendering, which this yield waits
        // for.
        yield return new WaitForEndOfFrame();
        // Square side is 48% of the screen height, for example 921 pixels on a 1920-pixel-tall
        // screen, with the crop starting 33.6% up from the bottom.
        int Width = (int)(Screen.height * 0.48f);
        int Height = Width;
        Texture2D photo = new Texture2D(Width, Height);

        Camera.main.targetTexture = rt;
        Camera.main.Render();

        photo.ReadPixels(new Rect(Screen.width / 2 - Width / 2, Screen.height * 0.336f, Width, Height), 0, 0);

        photo.Apply();
        Camera.main.targetTexture = null;

        // The save has to finish before the texture is destroyed and before lastPath is read;
        // otherwise the path would not yet point at this image.
        yield return StartCoroutine(ScreenshotManager.SaveImage("puzzle_mayor", "puzzle_mayor", photo));
        Destroy(photo);
        ShareManager.Instance.ShareImage(ScreenshotManager.lastPath);
    }

    public void OnShareCompleted(DiffusionPlatform platform){
        MixPanelHelper.TrackSharedCompleted(platform.ToString());
    }

    public bool IsVisible()
    {
        return panelShare.activeSelf;
    }

    public void Show()
    {
        panelShare.gameObject.SetActive(true);
        UpdateRenderer();
    }

    /// <summary>
    /// Formats the local date as the current culture's month name, then the day with an English
    /// ordinal suffix and the year.
    /// </summary>
    private string GetTimeString()
    {
        System.DateTime theTime = System.DateTime.Now;

        string month = (System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(theTime.Month));
        string day = "" + theTime.Day + GetDaySuffix(theTime.Day);
        string year = "" + theTime.Year;


        return month + " " + day + ", " + year;
    }

    /// <summary>
    /// Days 11, 12 and 13 fall to the default and get "th", as do all other days not listed.
    /// </summary>
    private string GetDaySuffix(int day)
    {
        switch (day)
        {
            case 1:
            case 21:
            case 31:
                return "st";

            case 2:
            case 22:
                return "nd";

            case 3:
            case 23:
                return "rd";

            default:
                return "th";
        }
    }
}
