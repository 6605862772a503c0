/*
 * Drives the main menu scene: it restores the sound, music and notification settings, chooses the
 * starting panel from flags that gameplay or the tutorial left in Constants, and keeps the energy
 * bar, XP bar and currency labels current. Panels are AnimateTweenUsingPositionArray objects,
 * moved in with position 0 and out with position 1. currentView records which panel is showing, so
 * OnPlayButtonPressed and OnBackButtonPressed know which transition to run; Update also reaches
 * the back path from Escape or F1. A mission starts through OnPlayButtonPressed and
 * LoadGameAfterAllChecks, which sends a server sync; on success AllChecksSuccessfullLoadGameplay
 * spends energy and loadGameplayScene loads the level three seconds later.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{

    #region VARIABLES
    public GameObject StorePrefab;
    public GameObject SigIn_Btn;
    public GameObject LevelSelectScreen;
    public AnimateTweenUsingPositionArray MainMenuBottomBar;
    public AnimateTweenUsingPositionArray StoreCategoryBottom;

    public Transform environmentCamera;
    public Animator anim;
    public AnimateTweenUsingPositionArray BackButton;

    public AnimateTweenUsingPositionArray OptionsMenu;
    public AnimateTweenUsingPositionArray BG;
    public AnimateTweenUsingPositionArray Main2;
    public AnimateTweenUsingPositionArray Energy;
    public AnimateTweenUsingPositionArray Health;
    public AnimateTweenUsingPositionArray Leaderboard;
    public AnimateTweenUsingPositionArray LevelsMain;
    public AnimateTweenUsingPositionArray LevelsMain1;
    public AnimateTweenUsingPositionArray ModeScreen;
    public AnimateTweenUsingPositionArray[] LevelsSerial;
    public AnimateTweenUsingPositionArray RateUs;
    public AnimateTweenUsingPositionArray LevelUp;
    public AnimateTweenUsingPositionArray StoreTitle;
    public AnimateTweenUsingPositionArray OffersButtons;
    public AnimateTweenUsingPositionArray GunsModel;
    public AnimateTweenUsingPositionArray CategoryUpgradeSection;
    public AnimateTweenUsingPositionArray MachineBottomBar;
    public AnimateTweenUsingPositionArray RifleBottomBar;
    public AnimateTweenUsingPositionArray SpecialBottomBar;
    public AnimateTweenUsingPositionArray UpgradeSectionBottomBar;
    public AnimateTweenUsingPositionArray UpgradeSectionUpgradePanel;
    public AnimateTweenUsingPositionArray UpgradeSectionTimer;
    public AnimateTweenUsingPositionArray UpgradeSectionButtons;
    public AnimateTweenUsingPositionArray ButtonsCategorySection;
    public AnimateTweenUsingPositionArray IAPScreen;
    public AnimateTweenUsingPositionArray SniperAlertText;
    public AnimateTweenUsingPositionArray ConnectingScreen;

    public ErrorScreenHandler errorScreen;
    public float cameraRotSpeed = 10f;
    public TextMesh connectingScreenTxt;
    public TextMesh coinCurrency;
    public TextMesh cashCurrency;
    public TextMesh levelNumber;
    public Transform levelBar;
    public Transform EnergyBar;
    public TextMesh levelUpScreenVal;
    public TextMesh levelUpScreenReward;
    public TextMesh soundLabel;
    public TextMesh musicLabel;
    public TextMesh notificationLabel;
    public TextMesh energyTime;
    public TextMesh healthTime;
    public GameObject[] energyBars;
    public GameObject[] healthBars;
    public GameObject SwapOutBtn;
    public GameObject sparks;
    public ParticleEmitter[] fire;

    public AnimateTweenUsingPositionArray tutorialFlow1;
    public AnimateTweenUsingPositionArray tutorialFlow2;
    public AnimateTweenUsingPositionArray tutorialFlow4;
    public AnimateTweenUsingPositionArray tutorialFlow5;


    /// <summary>
    /// Set by the random and serial hunt handlers. OnBackButtonPressed reads it in START2 to decide
    /// which level list to return to.
    /// </summary>
    public LevelType selectedLevelType;
    /// <summary>
    /// These popup flags are checked by Update in order, so Escape closes the topmost popup before
    /// any view changes.
    /// </summary>
    private bool isEnergyView;
    private bool isHealthView;
    private bool isLeaderboardView;
    /// <summary>
    /// Set by OnAdCoinsPressed and cleared by Update when Escape closes the in-app screen through
    /// IAPScreenManager.onBACK.
    /// </summary>
    public bool isIAPView;
    public AudioSource energyRefillSound;
    public AudioSource energyConsumedSound;
    public AudioSource levelUpSound;



    public TextMesh position;
    public TextMesh killCount;
    private int leaderboardStatus;

    public Sniper3DWeaponSuggestionScreen suggestionScreen;

    #endregion

    #region ENUMS

    // The menus available
    public enum View
    {
        OPTIONS,
        /// <summary>
        /// currentView holds one of these. OnPlayButtonPressed acts on START, LEVELSSERIAL and
        /// LEVELSMAIN, and OnBackButtonPressed has its own transition for every value.
        /// </summary>
        START, START2, LEVELSMAIN, LEVELSSERIAL, UPGRADE, STOREMAIN, StoreCategory, ModeScreen
    }

    #region PUBLIC VARIABLES

    // View variables
    public View currentView = View.START;

    public enum LevelType
    {
        /// <summary>
        /// Only SERIAL and RANDOM have a branch in the START2 back handler; any other value leaves
        /// the view unchanged there.
        /// </summary>
        SERIAL, RANDOM, SPECIAL
    }
    #endregion

    #endregion

    #region PUBLIC METHODS

    LevelData data;
    // Use this for initialization
    void Start()
    {
        // An XP value of exactly 11 arms GotoGunshop. The next Play press in LEVELSMAIN then opens
        // the gun shop through NewStoreScript.ToGunShop instead of starting a mission, and clears
        // the flag there.
        if (ServerPreference.GetXP() == 11)
            Constants.GotoGunshop = true;

        // Runs the energy bar tween as the scene starts, so the bar scales to the current
        // EnergyManager.EnergyPercentage.
        ReduceEnergyWithAnim();

        Constants.reset();

        data = Methods.loadAndGetLevelData(1, 1);

        // The dot animation runs for the whole life of the menu; ShowConnectingScreen only swaps
        // the message it prints.
        StartCoroutine(LoadingAnim());

        //sound

        if (PreferenceManager.getSoundStatus())
        {
            // The labels and the runtime flags in Methods are set from the stored preferences, so
            // the options screen matches the state that OnSoundsPressed and OnMusicPressed later
            // toggle.
            soundLabel.text = "Sounds / On";
            Methods.isSoundEnabled = true;
        }
        else
        {
            soundLabel.text = "Sounds / Off";
            Methods.isSoundEnabled = false;
        }

        if (PreferenceManager.getMusicStatus())
        {
            musicLabel.text = "Music / On";
            Methods.isMusicEnabled = true;
            // Music starts only when it is enabled. The audio source sits on the BG panel, the
            // same one OnMusicPressed stops and restarts.
            Methods.playMusic(BG.GetComponent<AudioSource>());
        }
        else
        {
            musicLabel.text = "Music / Off";
            Methods.isMusicEnabled = false;
        }

        if (PreferenceManager.getNotificationStatus())
        {
            notificationLabel.text = "Notification / On";
        }
        else
        {
            notificationLabel.text = "Notification / Off";
        }

        //For Level Up
        if (Constants.isComingFromGameplay)
        {
            // Returning from gameplay opens the level list directly as LEVELSMAIN, with the main
            // bottom bar hidden and the back button shown. This is the same layout
            // OnPlayButtonPressed builds from START.
            currentView = MainMenu.View.LEVELSMAIN;
            Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":ModeScreen", "TutorialComplete");
            Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":ModeScreen", ":Play");
            // isComingFromGameplay is cleared, so this branch runs once per return from gameplay.
            Constants.isComingFromGameplay = false;
            Constants.LevelSwitchFromMenu = true;

            MainMenuBottomBar.MoveToPostion(1, false, 0f);
            BackButton.MoveToPostion(0, false, 1f);
            LevelsMain1.MoveToPostion(0, false, 0.5f);
            // Read into a local before the tween starts, so the callback uses the promo state from
            // the moment the menu opened.
            bool showScreens = !Constants.hasPlayedWithPromo;
            BG.MoveToPostion(0, false, 0.25f, delegate ()
             {
                 // The rotating environment camera is switched off once the background panel
                 // covers it; the back handlers switch it on again when returning to START.
                 environmentCamera.gameObject.SetActive(false);
                 if (showScreens && Constants.shoulShowSuggestionScreen)
                 {
                     suggestionScreen.Show();
                 }
             });
        }

        else if (Constants.isComingFromTutorial)
        {
            // The tutorial path shows the weapon area and the first tutorial step, then returns
            // early. On this path the scene flag, XP bar, level-up screen, in-app setup, ads,
            // sign-in and kill count below are never set up.
            Main2.MoveToPostion(0, false, 0f);
            GunsModel.MoveToPostion(0, false, 0f);
            CategoryUpgradeSection.MoveToPostion(0, false, 0f);
            tutorialFlow1.gameObject.SetActive(true);
            tutorialFlow1.MoveToPostion(0, false, 0f);
            BG.MoveToPostion(0, false, 0f, delegate ()
             {
                 environmentCamera.gameObject.SetActive(false);
             });
            BackButton.MoveToPostion(0, false, 1f);
            reloadCash();
            return;
        }
        else
        {
            // On normal entry, once the bottom bar is in, the fire emitters start and MainMenu is
            // appended to the flow string. A colon separator is added only when the string already
            // has content: an empty string becomes MainMenu, and Play becomes Play:MainMenu.
            MainMenuBottomBar.MoveToPostion(0, false, 0f, delegate ()
             {
                 enableFire();
                 if (Constants.EventFlowString2.Equals(string.Empty))
                     Constants.EventFlowString2 += "MainMenu";
                 else
                     Constants.EventFlowString2 += ":MainMenu";

                 Constants.LogGAEvent(Constants.EventFlowString2);
             });
        }

        Constants.Current_Scene = Constants.Android_Scene.MENU;

        //Set player Level.

        int xpInLevel = 1;
        int xpForLevel = 1;
        // Returns the level shown on screen and fills xpInLevel and xpForLevel with the progress
        // numerator and denominator. For example, 30 and 120 give a bar scaled to 0.25.
        int playerLevel = PreferenceManager.getXP_LEVEL(ref xpInLevel, ref xpForLevel);
        levelNumber.text = playerLevel.ToString();
        // The float cast avoids integer division; without it, any partial progress such as 30 of
        // 120 would scale the bar to 0.
        LeanTween.scaleX(levelBar.gameObject, (float)xpInLevel / xpForLevel, 1f);

        // ShouldShowLevelUp is cleared before the screen opens, so the screen shows once per
        // level-up.
        if (Constants.ShouldShowLevelUp)
        {
            Constants.ShouldShowLevelUp = false;
            ShowLevelUpScreen(playerLevel);
        }

        InAppHandler.initialize();

        reloadCash();
        AdManager.ShowPHContent(AdManager.PH_MAINMENU);
        AdManager.HideAdmobBanner();

        if (PreferenceManager.HasLogIn)
        {
            // Sign-in is attempted automatically only for players who signed in before. OnAuthCB
            // records a success and hides the sign-in button.
            Social.localUser.Authenticate(OnAuthCB);
        }

        LoadLeaderboard();


        // The kill count comes from cached server data. OnPlayButtonPressed checks the same value
        // before leaving the serial list.
        killCount.text = Constants.CachedServerData_GangBO.killPoints.ToString();
    }

    private void LoadLeaderboard()
    {
    }

    #region BUTTONS

    # region SENT GA EVENTS

    /// <summary>
    /// Blocks back navigation for two seconds. CancelInvoke restarts the timer on every call, so
    /// taps at 0 s and 1.5 s keep input blocked until 3.5 s.
    /// </summary>
    public void ItemSelected()
    {
        ignoreInput = true;
        CancelInvoke("SelectionAnimationEnded");
        Invoke("SelectionAnimationEnded", 2f);
    }

    // Ends the animation
    private void SelectionAnimationEnded()
    {
        ignoreInput = false;
    }

    /// <summary>
    /// Cycles the connecting message through one, two and three trailing dots, one step per second,
    /// forever. When the text mesh is missing, each step waits a single frame instead, so the loop
    /// keeps running without touching the text.
    /// </summary>
    IEnumerator LoadingAnim()
    {
        while (true)
        {
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
                yield return new WaitForSeconds(1);
            }
            else
                yield return null;
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "..";
                yield return new WaitForSeconds(1);
            }
            else
                yield return null;
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "...";
                yield return new WaitForSeconds(1);
            }
            else
                yield return null;
        }
    }

    string messageToShowOnConnectionScreen = "Connecting";
    /// <summary>
    /// Sets isOnConnectingScreen, which makes Update ignore Escape and F1 until
    /// HideConnectingScreen clears it. The new message appears at the next dot step of LoadingAnim.
    /// </summary>
    public void ShowConnectingScreen(string mesage)
    {
        messageToShowOnConnectionScreen = mesage;
        isOnConnectingScreen = true;
        ConnectingScreen.MoveToPostion(0, false, 0f);
    }

    public void HideConnectingScreen()
    {
        isOnConnectingScreen = false;
        ConnectingScreen.MoveToPostion(1, false, 0f);
    }

   

    /// <summary>
    /// enableFire and disableFire toggle emission on every emitter in fire. Views that cover the
    /// environment turn the fire off, and returning to START or START2 turns it back on.
    /// </summary>
    void enableFire()
    {
        for (int i = 0; i < fire.Length; i++)
            fire[i].emit = true;
    }

    void disableFire()
    {
        for (int i = 0; i < fire.Length; i++)
            fire[i].emit = false;
    }

    #endregion

    bool isShowingConnectingForLeaderboard;
    /// <summary>
    /// Left true after a successful mission start, so later Play presses return early while the
    /// scene load is scheduled.
    /// </summary>
    bool loadingEnergy;


    /// <summary>
    /// True while a mission start request is pending. The play handlers return early while it is
    /// set, and the LoadGameAfterAllChecks callback clears it on any reply.
    /// </summary>
    bool GA_HasStarted = false;

    void OnEnable()
    {
        // Each subscription is paired with a removal in OnDisable, so a disabled or destroyed menu
        // stops receiving purchase events.
        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;
    }

    void OnDisable()
    {
        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;
    }
    /// <summary>
    /// Blocks the back path and the Escape handling. It is set by ItemSelected, the energy popup,
    /// the level-up screen and the rate-us prompt.
    /// </summary>
    bool ignoreInput;
    bool isOnConnectingScreen;

    public void SetIgnoreInput(bool flag)
    {
        ignoreInput = flag;
    }

    // Update is called once per frame
    void Update()
    {
        // The environment camera turns around the Y axis at cameraRotSpeed degrees per second;
        // Time.deltaTime keeps the speed independent of frame rate.
        environmentCamera.Rotate(0f, cameraRotSpeed * Time.deltaTime, 0f);

        // The refill text rounds up to whole minutes. A TimeTillNextEnergy of 125 gives (int)(125
        // / 60) + 1 = 3, and a value of 0 still reads 1 minute.
        if (EnergyManager.EnergyPercentage == 1)
            energyTime.text = "is currently full";
        else
            energyTime.text = "will increase in " + ((int)(EnergyManager.TimeTillNextEnergy / 60) + 1) + " minutes";

        // Scales the bar on X by the energy fraction, 0 to 1, on every frame.
        EnergyBar.localScale = new Vector3(EnergyManager.EnergyPercentage, 1, 1);

        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.F1))
        {
            // Escape and F1 do nothing while the connecting screen is up or input is blocked.
            // Otherwise the energy popup closes first, then the health popup, then the in-app
            // screen; only when none of them is open does the menu step back a view.
            if (isOnConnectingScreen || ignoreInput) return;
            Debug.Log("isIAp==" + isIAPView);
            if (isEnergyView)
            {
                isEnergyView = false;
                OnEnergyRefillCanceled();
            }
            else if (isHealthView)
            {
                isHealthView = false;
                OnHealthRefillCanceled();
            }
            else if (isIAPView)
            {
                isIAPView = false;
                IAPScreen.GetComponent<IAPScreenManager>().onBACK();
            }
            else
            {
                OnBackButtonPressed();
            }
        }
    }

    public void reloadCash()
    {
        // Concatenating with an empty string turns the numbers into text for the labels.
        coinCurrency.text = string.Empty + Constants.getPlayerCoins();
        cashCurrency.text = string.Empty + Constants.getPlayerCash();
    }

    /// <summary>
    /// A true status from InAppHandler marks ads as removed and hides the AdMob banner; false is
    /// only logged.
    /// </summary>
    void AdStatus(bool status)
    {
        print("Ad Status = " + status);
        if (status)
        {
            PreferenceManager.AdsRemoved = true;
            AdManager.hideAdmob();
        }
    }

    /// <summary>
    /// Apart from logging the amount, this ignores it and rereads both currencies from Constants.
    /// </summary>
    void updateCash(int c)
    {
        print("Coins bought" + c);
        reloadCash();
    }

    /// <summary>
    /// Store Button Clicked
    /// </summary>
    public void OnStoreButtonPressed()
    {
        // Opens the store from the weapon view. ItemSelected blocks Back for two seconds, the
        // weapon panels slide out, and the store bar, title and offers slide in. The view becomes
        // STOREMAIN, whose Back branch reverses these moves.
        AdManager.ShowPHContent(AdManager.PH_STOREOPEN);
        ItemSelected();
        Constants.StoreFromMenu = true;
        SwapOutBtn.GetComponent<ScaleAnimation>().enabled = false;
        SniperAlertText.MoveToPostion(1, false, 0);
        Constants.Current_Scene = Constants.Android_Scene.STORE;
        currentView = MainMenu.View.STOREMAIN;
        disableFire();
        Main2.MoveToPostion(1, false, 0f);
        GunsModel.MoveToPostion(1, false, 0f);
        CategoryUpgradeSection.MoveToPostion(1, false, 0f);
        StoreCategoryBottom.MoveToPostion(0, false, .5f);
        StoreTitle.MoveToPostion(0, false, .6f);
        OffersButtons.MoveToPostion(0, false, .7f);

        // EventFlowString is reset to Gunshop, while EventFlowString2 keeps the full path with
        // Gunshop appended and is sent to GameAnalytics as a design event.
        Constants.EventFlowString = "Gunshop";
        Constants.ReportEventFlowString();

        Constants.EventFlowString2 += ":Gunshop";
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(Constants.EventFlowString2);

        // In the tutorial, the first tutorial step leaves and the second appears over the store.
        if (Constants.isComingFromTutorial)
        {
            tutorialFlow1.MoveToPostion(1, true, 0.5f);
            tutorialFlow2.gameObject.SetActive(true);
            tutorialFlow2.MoveToPostion(0, false, 0.9f);
        }
    }

    /// <summary>
    /// Moves to UPGRADE. The UPGRADE back branch returns to START2 and restores the same panels.
    /// </summary>
    void OnUpgradePressed()
    {
        Constants.Current_Scene = Constants.Android_Scene.STORE;
        currentView = MainMenu.View.UPGRADE;
        disableFire();
        Main2.MoveToPostion(1, false, 0f);
        CategoryUpgradeSection.MoveToPostion(1, false, 0f);
        UpgradeSectionBottomBar.MoveToPostion(0, false, 0f);
        UpgradeSectionUpgradePanel.MoveToPostion(0, false, 0.5f);
        UpgradeSectionTimer.MoveToPostion(0, false, 0.5f);
        UpgradeSectionButtons.MoveToPostion(0, false, 0.5f);

    }

    /// <summary>
    /// Mode 1 opens LevelsMain and mode 2 opens LevelsMain1. Both set the view to LEVELSMAIN, whose
    /// back branch hides both lists.
    /// </summary>
    public void OnMode1Selection()
    {
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Normal", ":Play");
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":MissionScreen", ":Play");

        ModeScreen.MoveToPostion(1, false, 0.5f);
        LevelsMain.MoveToPostion(0, false, 0.5f);
        currentView = View.LEVELSMAIN;


        Constants.CurrentMode = Constants.ModeType.Mode1;
    }

    public void OnMode2Selection()
    {
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Expert", ":Play");
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":MissionScreen", ":Play");

        ModeScreen.MoveToPostion(1, false, 0.5f);
        LevelsMain1.MoveToPostion(0, false, 0.5f);
        currentView = View.LEVELSMAIN;

        Constants.CurrentMode = Constants.ModeType.Mode2;
    }

    public void OnLoginPressed()
    {
        // On success, manual sign-in does the same work as OnAuthCB; a failure is only logged.
        Social.localUser.Authenticate(delegate (bool success)
        {
            if (success)
            {
                Debug.Log("Log In successfull with google play games");
                PreferenceManager.HasLogIn = true;
                Social.LoadAchievements(OnLoadAC);
                SigIn_Btn.SetActive(false);
            }

            else
                Debug.Log("Failed to sign in with Google Play Games.");

        }
    );
    }

    public void OnAchievementsPressed()
    {
        PlayServicesManager.ShowAchievement();
    }

    void OnAuthCB(bool result)
    {
        Debug.Log("GPGUI: Got Login Response: " + result);
        if (result)
        {
            PreferenceManager.HasLogIn = true;
            Social.LoadAchievements(OnLoadAC);
            SigIn_Btn.SetActive(false);
        }
    }

    /// <summary>
    /// Only logs how many achievements were loaded.
    /// </summary>
    public void OnLoadAC(UnityEngine.SocialPlatforms.IAchievement[] achievements)
    {
        Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
    }

    /// <summary>
    /// Every 5 to 10 seconds, fires one of two idle triggers on anim. GroundIdle1 plays when the
    /// roll from 0 to 100 is above 70, about three times in ten; otherwise GroundIdle2 plays.
    /// </summary>
    IEnumerator idle()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(5f, 10f));
            if (Random.Range(0f, 100f) > 70)
            {
                anim.SetTrigger("GroundIdle1");
            }
            else
            {
                anim.SetTrigger("GroundIdle2");
            }

        }
    }

    void OnMoreGamePressed()
    {
        AdManager.ShowPHContent(AdManager.PH_MOREGAMES);

    }

    /// <summary>
    /// Play acts on currentView. From START it opens the level list, after first sending new
    /// players to a tutorial scene. From LEVELSSERIAL it goes to the weapon view START2, and from
    /// LEVELSMAIN it tries to start the selected mission.
    /// </summary>
    public void OnPlayButtonPressed()
    {
        ItemSelected();
        if (currentView == View.START)
        {
            Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Play", "MainMenu");

            // Players who have not seen the game tutorial are sent to the DragonScene1 target
            // through LoadingScene.
            if (!PreferenceManager.getGameTutorialShowin())
            {
                SwitchScreenScript.Target = "DragonScene1";
                Application.LoadLevel("LoadingScene");
            }

            // For players who have finished neither the menu nor the gameplay tutorial, level 0 of
            // the current episode is loaded into LMC and selected through Sniper3DLevelManager
            // before LoadingScene loads.
            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial() && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
            {
                Constants.EventTutorialString += ":TapPlay";
                Constants.LogGAEvent(Constants.EventTutorialString);

                SwitchScreenScript.Target = "Level0";
                LMC.currentLevelData = LevelDataLoader.Instance.getLevelData(Constants.CURRENT_EPISODE, 0);

                FindObjectOfType<Sniper3DLevelManager>().LevelSelected(0);
                Application.LoadLevel("LoadingScene");
            }

            Constants.LevelSwitchFromMenu = true;

            currentView = View.LEVELSMAIN;
            Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":ModeScreen", ":Play");
            disableFire();
            MainMenuBottomBar.MoveToPostion(1, false, 0f);
            BackButton.MoveToPostion(0, false, 1f);
            LevelsMain1.MoveToPostion(0, false, 0.5f);
            BG.MoveToPostion(0, false, 0.25f, delegate ()
             {
                 environmentCamera.gameObject.SetActive(false);
             });
        }
        else if (currentView == View.LEVELSSERIAL)
        {
            SwapOutBtn.GetComponent<ScaleAnimation>().enabled = false;
            SniperAlertText.MoveToPostion(1, false, 0);
            currentView = View.START2;

            // A kill count below 1 sends the press back through OnPlayButtonPressed, with the view
            // already set to START2.
            if (Constants.CachedServerData_GangBO.killPoints < 1)
            {
                OnPlayButtonPressed();
            }
            else
            {
                Main2.MoveToPostion(0, false, 0.25f, delegate ()
                 {
                     enableFire();
                 });
                GunsModel.MoveToPostion(0, false, .5f);
                CategoryUpgradeSection.MoveToPostion(0, false, .7f);
                // SelectedEpisode indexes LevelsSerial and is set by the OnSerialHuntPressed
                // handlers.
                LevelsSerial[SelectedEpisode].MoveToPostion(1, false, 0);
            }
        }

        else if (currentView == View.LEVELSMAIN)
        {
            // A pending GotoGunshop flag turns this press into a gun shop visit. The flag is
            // cleared, so the next press starts the mission.
            if (Constants.GotoGunshop)
            {
                FindObjectOfType<NewStoreScript>().ToGunShop();
                Constants.GotoGunshop = false;
                return;
            }

            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial())
            {
                FindObjectOfType<Sniper3DMenuTutorialManager>().DisableAll();
                Constants.AppendAndLog(ref Constants.EventTutorialString, ":TapStart");
            }

            // These two guards stop a second start: loadingEnergy while the scene load is
            // scheduled, and GA_HasStarted while the server call is pending.
            if (loadingEnergy)
                return;

            if (!GA_HasStarted)
            {
                Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Start", ":Play");
            }
            else
            {
                return;
            }

            // Leaving the tutorial through the first mission marks the tutorial shown and unlocks
            // an achievement. The flag is cleared, so this runs once.
            if (Constants.isComingFromTutorial)
            {
                Constants.isComingFromTutorial = false;
                PreferenceManager.setGameTutorialShown();
                PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
            }

            // A local energy check runs first. The server can still answer NotEnoughEnergy, which
            // opens the same energy popup.
            if (EnergyManager.HasEnoughEnergyToPlay())
            {
                Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":LoadingStart", ":Play");
                Debug.Log("Current Gun" + PreferenceManager.getSelectedGun());

                GA_HasStarted = true;
                LoadGameAfterAllChecks();
                Sniper3DLevelManager lvl_man = FindObjectOfType<Sniper3DLevelManager>();
                lvl_man.AvoidLockedLevelShow();
                lvl_man.ScrollToCurrent();
            }

            else
            {
                OnEnergyPressed();
            }
        }

    }

    /// <summary>
    /// Sends the current energy, health and selected level to the server and acts on the reply.
    /// Success spends energy and schedules the scene, NotEnoughEnergy opens the energy popup, and
    /// any other code shows the error screen, whose retry calls this method again. After every
    /// reply, GA_HasStarted is cleared and the connecting screen is hidden.
    /// </summary>
    void LoadGameAfterAllChecks()
    {
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":CallSent", ":Play");
        ServerCallHandler.SyncMissionStart(this,
        EnergyManager.EnergyValue, HealthManager.HealthValue, 3, 1, Constants.Selected_Level,
        delegate (ServerConstants.ResponceStatusCodes code, string msg)
        {
            switch (code)
            {
                case ServerConstants.ResponceStatusCodes.Success:
                    AllChecksSuccessfullLoadGameplay();
                    Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":CallReceiveSuccess", ":Play");
                    Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":LoadingEnd", ":Play");
                    break;
                case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
                    OnEnergyPressed();
                    break;
                default:
                    errorScreen.ShowErrorScreen(msg, delegate ()
                    {
                        LoadGameAfterAllChecks();
                    });
                    Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":CallReceiveFail", ":Play");
                    break;
            }
            GA_HasStarted = false;
            HideConnectingScreen();
        });
    }

    /// <summary>
    /// Energy is spent only after the server has accepted the start. loadingEnergy is left true
    /// when this returns, and loadGameplayScene runs three seconds later, after the energy bar
    /// animation has had time to play.
    /// </summary>
    void AllChecksSuccessfullLoadGameplay()
    {
        Methods.playSound(energyConsumedSound);
        EnergyManager.UseEnergy();
        loadingEnergy = false;
        ReduceEnergyWithAnim();
        Invoke("loadGameplayScene", 3f);
        loadingEnergy = true;
    }

    /// <summary>
    /// Scales the bar on X to the current energy over half a second. At the same time it squashes Y
    /// to half and back in two quarter-second steps, and plays the animation on the bar's first
    /// child, which must exist.
    /// </summary>
    void ReduceEnergyWithAnim()
    {
        LeanTween.scaleX(EnergyBar.gameObject, EnergyManager.EnergyPercentage, .5f);
        LeanTween.scaleY(EnergyBar.gameObject, 0.5f, .25f).setOnComplete
        (
            delegate ()
            {
                LeanTween.scaleY(EnergyBar.gameObject, 1f, .25f);
            }
        );

        EnergyBar.GetChild(0).animation.Play();
    }

    void MakeEnergyBarDisappear()
    {
        // Shrinks the bar for the highest current energy unit: an EnergyValue of 3 shrinks
        // energyBars[2]. EnergyValue must be at least 1 and within the array, or the index is out
        // of range.
        iTween.ScaleTo(energyBars[(int)EnergyManager.EnergyValue - 1], new Vector3(0, 0, 1), 1f);
    }

    void loadGameplayScene()
    {
        // A negative level, which OnRandomHuntPressed sets to -1, loads the contracts scene.
        // Otherwise the scene name is zero-based: a Selected_Level of 5 loads MLevel4 and logs
        // Level5.
        if (Constants.Selected_Level < 0)
        {
            SwitchScreenScript.Target = "DragonSceneContracts";
        }
        else
        {
            // if other then special level track level of GA
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Level" + Constants.Selected_Level);
            SwitchScreenScript.Target = "MLevel" + (Constants.Selected_Level - 1);
        }

        // The shot counter is reset before the scene changes, so a new mission starts at zero.
        Constants.Bullet_Fired = 0;


        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Options hides the bottom bar and the background camera the same way Play from START does;
    /// the OPTIONS back branch restores them.
    /// </summary>
    void OnOptionsPressed()
    {
        ItemSelected();
        currentView = MainMenu.View.OPTIONS;
        disableFire();
        MainMenuBottomBar.MoveToPostion(1, false, 0f);
        BackButton.MoveToPostion(0, false, 1f);
        OptionsMenu.MoveToPostion(0, false, 0.5f);
        BG.MoveToPostion(0, false, 0.25f, delegate ()
         {
             environmentCamera.gameObject.SetActive(false);
         });

    }

    void OnOffersPressed()
    {
        ItemSelected();
        OnAdCoinsPressed();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Offers", ":Play");
    }

    /// <summary>
    /// Sets isIAPView so Escape closes the in-app screen first. EventFlowString is cleared when the
    /// screen opens.
    /// </summary>
    void OnAdCoinsPressed()
    {
        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0f);
        AdManager.ShowPHContent(AdManager.PH_INAPPOPEN);
        Constants.EventFlowString = string.Empty;
    }

    void OnCash()
    {
        FindObjectOfType<IAPScreenManager>().onDirectCash();
    }

    void OnCoins()
    {
        FindObjectOfType<IAPScreenManager>().onDirectCoins();
    }

    void OnStarterPressed()
    {
    }

    /// <summary>
    /// Steps back one view from currentView, and each branch reverses the panel moves of the
    /// handler that opened that view. Nothing happens while input is blocked or before the menu
    /// tutorial is finished, and Back on START quits the application.
    /// </summary>
    public void OnBackButtonPressed()
    {
        if (ignoreInput)
            return;
        
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial())
        {
            return;
        }

        if (currentView == MainMenu.View.START)
        {
            Application.Quit();
        }

        else if (currentView == MainMenu.View.OPTIONS)
        {
            ItemSelected();
            currentView = MainMenu.View.START;
            MainMenuBottomBar.MoveToPostion(0, false, 0.5f, delegate ()
             {
                 enableFire();
             });
            BackButton.MoveToPostion(1, false, 0f);
            OptionsMenu.MoveToPostion(1, false, 0f);
            BG.MoveToPostion(1, false, 0.125f);
            environmentCamera.gameObject.SetActive(true);
        }

        else if (currentView == MainMenu.View.START2)
        {
            ItemSelected();

            // START2 is reached from a serial list or a random hunt, so selectedLevelType chooses
            // which list comes back.
            if (selectedLevelType == LevelType.SERIAL)
            {
                currentView = View.LEVELSSERIAL;
                ModeScreen.MoveToPostion(1, false, 0.25f);
                LevelsSerial[SelectedEpisode].MoveToPostion(0, false, .5f);
                disableFire();
                Main2.MoveToPostion(1, false, 0);
                GunsModel.MoveToPostion(1, false, 0);
                CategoryUpgradeSection.MoveToPostion(1, false, 0);


            }

            else if (selectedLevelType == LevelType.RANDOM)
            {
                currentView = View.LEVELSMAIN;
                LevelsMain.MoveToPostion(0, false, .5f);
                disableFire();
                Main2.MoveToPostion(1, false, 0);
                GunsModel.MoveToPostion(1, false, 0);
                CategoryUpgradeSection.MoveToPostion(1, false, 0);
            }

        }
        else if (currentView == MainMenu.View.LEVELSMAIN)
        {
            currentView = View.START;
            MainMenuBottomBar.MoveToPostion(0, false, 0.5f, delegate ()
             {
                 enableFire();
             });
            BackButton.MoveToPostion(1, false, 0f);
            BG.MoveToPostion(1, false, 0.125f);
            environmentCamera.gameObject.SetActive(true);
            LevelsMain.MoveToPostion(1, false, 0f);
            LevelsMain1.MoveToPostion(1, false, 0f);
        }

        else if (currentView == MainMenu.View.ModeScreen)
        {
            currentView = View.START;
            MainMenuBottomBar.MoveToPostion(0, false, 0.5f, delegate ()
             {
                 enableFire();
             });
            BackButton.MoveToPostion(1, false, 0f);
            BG.MoveToPostion(1, false, 0.125f);
            environmentCamera.gameObject.SetActive(true);
            ModeScreen.MoveToPostion(1, false, 0f);
        }
        else if (currentView == View.LEVELSSERIAL)
        {
            currentView = View.LEVELSMAIN;
            LevelsMain.MoveToPostion(0, false, 0.5f);
            LevelsSerial[SelectedEpisode].MoveToPostion(1, false, 0.25f);
        }

        else if (currentView == MainMenu.View.UPGRADE)
        {
            // The upgrade and store views both return to START2 and turn the fire back on once
            // Main2 is in place.
            currentView = MainMenu.View.START2;
            UpgradeSectionBottomBar.MoveToPostion(1, false, 0f);
            UpgradeSectionUpgradePanel.MoveToPostion(1, false, 0.5f);
            UpgradeSectionTimer.MoveToPostion(1, false, 0.5f);
            UpgradeSectionButtons.MoveToPostion(1, false, 0.5f);
            CategoryUpgradeSection.MoveToPostion(0, false, 0.7f);
            Main2.MoveToPostion(0, false, .7f, delegate ()
             {
                 enableFire();
             });

        }
        else if (currentView == MainMenu.View.STOREMAIN)
        {
            currentView = MainMenu.View.START2;
            StoreCategoryBottom.MoveToPostion(1, false, 0);
            StoreTitle.MoveToPostion(1, false, 0);
            OffersButtons.MoveToPostion(1, false, 0);
            Main2.MoveToPostion(0, false, 0.5f, delegate ()
             {
                 enableFire();
             });
            // The store may have shown another gun, so the model is reset to the saved selected
            // gun.
            NewStoreScript storeObj = StorePrefab.GetComponent<NewStoreScript>();
            storeObj.ChangeGun(PreferenceManager.getSelectedGun());
            CategoryUpgradeSection.MoveToPostion(0, false, 0.6f);

            // In the tutorial, the fourth step leaves and the fifth appears as the store closes.
            if (Constants.isComingFromTutorial)
            {
                tutorialFlow4.MoveToPostion(1, true, 0.5f);
                tutorialFlow5.gameObject.SetActive(true);
                tutorialFlow5.MoveToPostion(0, false, 0.9f);
            }

        }
        else if (currentView == MainMenu.View.StoreCategory)
        {
            // Same XP 11 check as in Start; it arms the gun shop detour for the next Play press in
            // LEVELSMAIN.
            if (ServerPreference.GetXP() == 11)
                Constants.GotoGunshop = true;

            ButtonsCategorySection.MoveToPostion(1, false, .5f);
            MachineBottomBar.MoveToPostion(1, false, 0);
            RifleBottomBar.MoveToPostion(1, false, 0);
            SpecialBottomBar.MoveToPostion(1, false, 0);
            CategoryUpgradeSection.MoveToPostion(1, false, 0);
            GunsModel.MoveToPostion(1, false, 0);
            currentView = View.LEVELSMAIN;
            FindObjectOfType<Sniper3DLevelManager>().AvoidLockedLevelShow();
            LevelsMain1.MoveToPostion(0, false, .5f);
            ItemSelected();
        }

    }

 

    /// <summary>
    /// Runs the same start sequence as the LEVELSMAIN branch of OnPlayButtonPressed, without the
    /// gun shop detour and without scrolling the level list.
    /// </summary>
    void OnPlayButtonPressedNew()
    {
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial())
        {
            FindObjectOfType<Sniper3DMenuTutorialManager>().DisableAll();
            Constants.AppendAndLog(ref Constants.EventTutorialString, ":TapStart");
        }

        if (loadingEnergy)
            return;

        if (!GA_HasStarted)
        {
            Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Start", ":Play");
        }
        else
        {
            return;
        }

        if (Constants.isComingFromTutorial)
        {
            Constants.isComingFromTutorial = false;
            PreferenceManager.setGameTutorialShown();
            PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
        }

        if (EnergyManager.HasEnoughEnergyToPlay())
        {
            Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":LoadingStart", ":Play");
            Debug.Log("Current Gun" + PreferenceManager.getSelectedGun());

            GA_HasStarted = true;
            LoadGameAfterAllChecks();
        }

        else
        {
            OnEnergyPressed();
        }
    }

    /// <summary>
    /// Each toggle flips the stored preference, the runtime flag in Methods and the label together,
    /// so Start shows the same state next time.
    /// </summary>
    void OnSoundsPressed()
    {
        if (PreferenceManager.getSoundStatus())
        {
            PreferenceManager.setSoundStatus(false);
            Methods.isSoundEnabled = false;
            soundLabel.text = "Sounds / Off";
        }
        else
        {
            PreferenceManager.setSoundStatus(true);
            Methods.isSoundEnabled = true;
            soundLabel.text = "Sounds / On";
        }
    }

    void OnMusicPressed()
    {
        if (PreferenceManager.getMusicStatus())
        {
            PreferenceManager.setMusicStatus(false);
            Methods.isMusicEnabled = false;
            musicLabel.text = "Music / Off";
            // Turning music off stops it at once, while turning sound off only changes the flag.
            Methods.stopMusic(BG.GetComponent<AudioSource>());
        }
        else
        {
            PreferenceManager.setMusicStatus(true);
            Methods.isMusicEnabled = true;
            musicLabel.text = "Music / On";
            Methods.playMusic(BG.GetComponent<AudioSource>());
        }
    }

    /// <summary>
    /// The notification toggle only stores the setting and updates the label.
    /// </summary>
    void OnNotificationPressed()
    {
        if (PreferenceManager.getNotificationStatus())
        {
            PreferenceManager.setNotificationStatus(false);
            notificationLabel.text = "Notification / Off";
        }
        else
        {
            PreferenceManager.setNotificationStatus(true);
            notificationLabel.text = "Notification / On";
        }
    }

    void OnRemoveAdsPressed()
    {
        InAppHandler.Purchase_AdRemoval();

    }

    void OnFBLikePressed()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    void OnRestorePressed()
    {
        InAppHandler.RestorePurchases();
    }

    /// <summary>
    /// Opens the energy popup and keeps input blocked until OnEnergyRefillCanceled clears it,
    /// longer than the two seconds ItemSelected alone would give.
    /// </summary>
    void OnEnergyPressed()
    {
        ItemSelected();
        isEnergyView = true;
        Energy.MoveToPostion(0, false, 0f);
        ignoreInput = true;
    }

    /// <summary>
    /// Unlike the energy popup, this relies only on the two-second ItemSelected block; Escape
    /// closes it through isHealthView.
    /// </summary>
    void OnHealthPressed()
    {
        ItemSelected();
        isHealthView = true;
        Health.MoveToPostion(0, false, 0f);
    }

    void OnEnergyRefillPressed()
    {
        // A refill costs 10 coins and needs energy below full, and coins are deducted locally only
        // after the server reports success. With 10 coins or more and full energy, the press does
        // nothing. With fewer than 10 coins, the in-app panel opens and the popup closes.
        if (Constants.getPlayerCoins() >= 10 && EnergyManager.EnergyPercentage < 1)
        {
            // The 2 passed here selects the energy refill; the health path passes 1.
            ServerCallHandler.BuyRefill(this, 2,
            delegate (ServerConstants.ResponceStatusCodes code, string msg, int itemID)
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        EnergyManager.FillEnergy();
                        Constants.decrementPlayerCoins(10);
                        reloadCash();
                        OnEnergyRefillCanceled();
                        Methods.playSound(energyRefillSound);
                        break;
                    default:
                        // An error shows the error screen, whose retry runs the whole check again,
                        // including the coin test.
                        errorScreen.ShowErrorScreen(msg, delegate ()
                        {
                            OnEnergyRefillPressed();
                        });
                        break;
                }
                HideConnectingScreen();
            }
        );
        }
        else if (Constants.getPlayerCoins() < 10)
        {
            StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
            OnEnergyRefillCanceled();
            Constants.EventFlowString = string.Empty;
        }
    }

    void OnHealthRefillPressed()
    {
        // Health follows the same coin and fullness rules as the energy refill. The connecting
        // screen is shown after the request is sent and blocks Escape until the reply hides it.
        if (Constants.getPlayerCoins() >= 10 && HealthManager.HealthPercentage < 1)
        {
            ServerCallHandler.BuyRefill(this, 1,
            delegate (ServerConstants.ResponceStatusCodes code, string msg, int itemID)
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        HealthManager.FillHealth();
                        Constants.decrementPlayerCoins(10);
                        reloadCash();
                        OnHealthRefillCanceled();
                        break;
                    default:
                        errorScreen.ShowErrorScreen(msg, delegate ()
                        {
                            OnHealthRefillPressed();
                        });
                        break;
                }
                HideConnectingScreen();
            }
        );
            ShowConnectingScreen("Refilling");
        }
        else if (Constants.getPlayerCoins() < 10)
        {
            StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
            OnHealthRefillCanceled();
            Constants.EventFlowString = string.Empty;
        }
    }

    /// <summary>
    /// Clears the ignoreInput that OnEnergyPressed set, as the popup slides out.
    /// </summary>
    void OnEnergyRefillCanceled()
    {
        ignoreInput = false;
        Energy.MoveToPostion(1, false, 0f);
    }

    void OnHealthRefillCanceled()
    {
        Health.MoveToPostion(1, false, 0f);
    }

    /// <summary>
    /// Random hunt sets Selected_Level to -1, which loadGameplayScene treats as the contracts
    /// scene, and goes straight to the weapon view START2.
    /// </summary>
    void OnRandomHuntPressed()
    {
        selectedLevelType = LevelType.RANDOM;
        LevelsMain.MoveToPostion(1, false, 0f);
        Constants.Selected_Level = -1;
        currentView = MainMenu.View.START2;
        Main2.MoveToPostion(0, false, 0.25f, delegate ()
         {
             enableFire();
         });
        GunsModel.MoveToPostion(0, false, .5f);
        CategoryUpgradeSection.MoveToPostion(0, false, .7f);
    }

    /// <summary>
    /// Zero-based index into LevelsSerial, one less than Constants.CURRENT_EPISODE: episode 3 uses
    /// index 2. LevelsSerial needs at least four entries to serve the four handlers.
    /// </summary>
    int SelectedEpisode;
    void OnSerialHuntPressed1()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 1;

        SelectedEpisode = 0;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;

        LevelsMain.MoveToPostion(1, false, 0f);
        LevelsSerial[SelectedEpisode].MoveToPostion(0, false, 0.25f);

        // Only the first episode handler logs a flow event.
        Constants.EventFlowString2 += ":MissionAreaStart1";
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(Constants.EventFlowString2);

    }

    void OnSerialHuntPressed2()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 2;

        SelectedEpisode = 1;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;

        LevelsMain.MoveToPostion(1, false, 0f);
        LevelsSerial[SelectedEpisode].MoveToPostion(0, false, 0.25f);
    }

    void OnSerialHuntPressed3()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 3;
        SelectedEpisode = 2;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;

        LevelsMain.MoveToPostion(1, false, 0f);
        LevelsSerial[SelectedEpisode].MoveToPostion(0, false, 0.25f);
    }

    void OnSerialHuntPressed4()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 4;
        SelectedEpisode = 3;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;

        LevelsMain.MoveToPostion(1, false, 0f);
        LevelsSerial[SelectedEpisode].MoveToPostion(0, false, 0.25f);
    }

    void OnSpecialHuntPressed()
    {
    }

    /// <summary>
    /// Pays the one gold shown as the reward on the level-up screen. Once the screen has gone,
    /// players at level 3 or above who have not rated get the rate-us prompt, and input stays
    /// blocked while it shows.
    /// </summary>
    void OnLevelUpContinuePressed()
    {
        ignoreInput = false;
        ServerPreference.AddGold(1);
        reloadCash();
        LevelUp.MoveToPostion(1, false, 0f, delegate ()
         {
             if (!PreferenceManager.HasRatedUs && PreferenceManager.getXP_LEVEL() >= 3)
             {
                 RateUs.MoveToPostion(0, false, 0f);
                 ignoreInput = true;
             }
         });
    }
    #endregion

    #endregion



    #region PRIVATE METHODS

    /// <summary>
    /// Blocks input until the continue handler runs, shows the new level with a reward of 1, and
    /// refills energy as part of the level-up.
    /// </summary>
    private void ShowLevelUpScreen(int level)
    {
        ignoreInput = true;
        levelUpScreenVal.text = level.ToString();
        levelUpScreenReward.text = "1";
        coinCurrency.text = string.Empty + Constants.getPlayerCoins();
        LevelUp.MoveToPostion(0, false, 0f);
        EnergyManager.FillEnergy();
        Methods.playSound(levelUpSound);
    }

    #endregion
}
