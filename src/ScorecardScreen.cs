/*
 * Draws the end-of-level scorecard with Unity's immediate-mode GUI and then hands off to another
 * scene. OnGUI walks a chain of boolean flags: the background fades to 70% opacity, the title
 * slams in, then the time, stats, coins and option buttons appear in turn, and each block sets the
 * flag for the next once its fade or count finishes. Update feeds the stats manager and coin
 * ticker, rescales fonts, and loads the main menu or restarts once the chosen fade-out is
 * complete. The tutorial shows unlock panels before the scorecard and the fifth court room level
 * shows one after it, both stepped by unlockScreenIndex, while Next leads through a share prompt
 * to loading the following level. Positions are screen fractions converted every frame, and fades
 * work by setting GUI.color alpha, which ResetAlpha restores after each element.
 */
using System.Collections.Generic;
using UnityEngine;
 

public class ScorecardScreen : MonoBehaviour 
{
    //--------------------------
    //Background image Variables
    public Texture m_BackGround;
    /// <summary>
    /// Set once in Start to the whole screen in pixels; unlike the public rects it is not converted
    /// from fractions.
    /// </summary>
    private Rect m_BackgroundRect;
    /// <summary>
    /// Raised by FadeInSemiTransparent to at most 0.7, and faded to 0 by OnGUI when leaving through
    /// main menu or restart.
    /// </summary>
    private float m_BgAlphaValue;
    //-------------------------

    //--------------------------
    //Title variables
    public Texture m_bloodSmearTexture;
    /// <summary>
    /// Like the other public rects, holds fractions of the screen with x and y as the centre,
    /// converted by ConvertRectToScreenSpace.
    /// </summary>
    public Rect m_titleSmearRect;
    private SlamInImage m_SlamInTitleSmear;
    

    public GUIStyle m_TitleStyle;
    public Rect m_titleRect;
    private SlamInText m_TitleSlamInText;

    public GUIStyle m_SubTitleStyle;
    public Rect m_SubtitleRect;

    private float m_TitleAlphaValue;
    private float m_SubTitleAlphaValue;
    //---------------------------

    //---------------------------
    //Reglare Variables
    public Texture m_ReligarTexture;
    public Rect m_ReligarRect;
    private float m_ReligareAlphaValue;
    //---------------------------

    //---------------------------
    //Time Variables
    public GUIStyle m_TimeStyle;
    public Rect m_timeRect;
    private float m_timerAlphaValue;
    //---------------------------
    //Accuracy, Killed and Damage stats Variables
    public GUIStyle m_statsGUIStyle;
    public Rect m_statsRect;
    public Rect m_FinalMedalRect;
    public Rect m_FinalMedalLabelRect;
    //Stat Manager
    private ScorecardAttributesManager m_statsManager;
    //Medal variables
    public Texture m_MedalBronze;
    public Texture m_MedalSilver;
    public Texture m_MedalGold;
    //---------------------------
    //Coins Variables
    public GUIStyle m_coinsGUIStyle;
    public Rect m_coinsTitleRect;
    public Rect m_coinsIconRect;
    public Rect m_coinsNumberRect;
    public Texture m_coinsTexture;
    /// <summary>
    /// Counts up toward m_coinsEarned from Update once coins are shown; its IsTickingDone gates the
    /// option buttons.
    /// </summary>
    private TickingNumber m_coinTicker;
    //Numbers should tick to the number of coins earned
    private float m_coinsEarnedTitleAlpha;
    //---------------------------


    //---------------------------
    //General Screen Settings
    public float m_statsRowDifference;
    public float m_statsColumnDifference;
    public Rect m_MainMenuButton;
    public Rect m_RestartButton;
    public Rect m_NextlevelButton;
    public GUIStyle m_ButtonStyle;

    private float m_OptionButtonAlpha;


    //---------------------------

    //---------------------------
    //Achievement Screen Variables
    public AchievementScreen m_achievementScreen = new AchievementScreen();
    //---------------------------

    //---------------------------
    //Facebook share screen
    public Rect m_facebookShareTitle;
    public Rect m_facebookShareButton;
    public Rect m_facebookShareButtonTitle;
    public Rect m_SkipButton;
    public GUIStyle m_FShareTitleStyle;
    public GUIStyle m_FShareButtonStyle;
    public GUIStyle m_FShareButtonSubTitleStyle;
    /// <summary>
    /// Single alpha shared by every element of the share prompt; reaching 0 after Skip lets OnGUI
    /// move on.
    /// </summary>
    private float m_aplhaValueFShareScreenStats;


    //---------------------------
    //Unlock Screen Variables
    public Rect m_UnlockIconRect;
    public Rect m_IconTitleImageRect;
    public Rect m_IconTitleTextRect;
    public Rect m_IconSubTitleTextRect;
    public Rect m_ContinueButtonRect;
    
    public Texture m_UnlockIcon1;
    public Texture m_UnlockIcon2;

    public Texture levelUnlockIcon;
    
    public GUIStyle m_UnlockTitleStyle;
    public GUIStyle m_UnlockSubTitleStyle;
    public GUIStyle m_UnlockIconTitleStyle;
    public GUIStyle m_UnlockIconSubTitleStyle;


    //Unlock Screen 1 
    private SlamInImage m_SlamInUnlockTitleImage;
    private SlamInText m_SlamInUnlockTitle;

    private SlamInImage m_SlamInUnlock1Icon;
    private SlamInImage m_SlamInUnlock1IconTitleImage;
    private SlamInText m_SlamInUnlock1IconTitle;

    private float m_alphaValue_Unlock1Subtitle;
    private float m_alphaValue_Unlock1IconSubtitle;
    private float m_alphaValue_Unlock1ContinueButton;

    /// <summary>
    /// Set once the unlock subtitle is fully opaque; gates the icon panels.
    /// </summary>
    private bool m_CanShowUnlockIcon;
    /// <summary>
    /// Set once the first icon's subtitle has fully faded in at index 0; from then on the Continue
    /// button is drawn.
    /// </summary>
    private bool m_CanShowUnlockContinueButton;

    //Unlock Screen 2
    private SlamInImage m_SlamInUnlock2Icon;
    private SlamInImage m_SlamInUnlock2IconTitleImage;
    private SlamInText m_SlamInUnlock2IconTitle;

    private float m_alphaValue_Unlock2Subtitle;
    private float m_alphaValue_Unlock2IconSubtitle;
    private float m_alphaValue_Unlock2ContinueButton;

    private bool m_CanShowUnlock2Icon;
    //---------------------------

    //---------------------------
    //Controler Variables
    public bool m_CanShowScorecard;
    private bool m_CanShowTitle;
    private bool m_CanShowTime;
    private bool m_CanShowStats;
    private bool m_CanShowCoins;
    private bool m_CanShowOptions;
    private bool m_CanFadoutScorecardCompletely;
    private bool m_CanFadoutScreen1Details;

    /// <summary>
    /// Set when the share prompt is first drawn; after that the scorecard's option buttons are no
    /// longer drawn.
    /// </summary>
    private bool m_IsScreen1FadedOut;
    /// <summary>
    /// Set by a left click while the time row is showing and never cleared; makes later fade-ins
    /// show at full alpha and tells the ticker and stats manager to skip.
    /// </summary>
    private bool m_SkipScreen1;

    private bool m_IsUnlockScreen1Faded;
    private bool m_IsUnlockScreen2Faded;
    //---------------------------

    private int[] m_ScoreData;
    public int m_coinsEarned;
    private int m_TimeTakenMinutes;
    private int m_TimeTakenSeconds;
    //---------------------------
    private List<LevelRatingTimeValue> m_levelTimeValues;
    
    /// <summary>
    /// Unlock step raised by Continue: 0 shows the first panel, 1 fades it (and in the tutorial
    /// shows the second), 2 fades the tutorial title and second panel out.
    /// </summary>
    private int unlockScreenIndex;


    /// <summary>
    /// Set when the share prompt finishes fading out; OnGUI then stops drawing the scorecard and
    /// moves to the unlock panel or the next scene.
    /// </summary>
    private bool m_canShowAchievementScreen;
    private bool m_canFadeOutFacebookScreen;

    /// <summary>
    /// Whole seconds since level load, captured once in CalclulateLevelTime and passed to the stats
    /// manager every frame.
    /// </summary>
    int totalTimeTakenIntheLevel;

    int GoldTimeInMinutes;
    int GoldTimeInSeconds;

    /// <summary>
    /// Choice for LoadLevel: 1 means main menu, 2 means restart, and the default 0 means neither.
    /// </summary>
    int levelNumber;

    /// <summary>
    /// Indexed by GetLoadedLevelIndex plus one to name the PlayerPrefs key of the level to unlock;
    /// with 11 names, index 10 has no successor.
    /// </summary>
    string[] ListOfLevelNames = { "Tutorial_Level", "CourtRoom_Lvl01", "CourtRoom_Lvl02", "CourtRoom_Lvl03",
                                     "CourtRoom_Lvl04","CourtRoom_Lvl05","PalaceGrounds_Lvl01","PalaceGrounds_Lvl02",
                                    "PalaceGrounds_Lvl03","PalaceGrounds_Lvl04","PalaceGrounds_Lvl05"};

    /// <summary>
    /// Keeps a streak in PlayerPrefs: any health potion use resets LevelsWithoutHealth to 0,
    /// otherwise it rises by one, and since GetInt yields 0 for a missing key the first clean level
    /// stores 1. Needs an object tagged HUD carrying a StatTracker.
    /// </summary>
    private void CountLevelsWithoutHealth()
    {
        StatTracker Tracker = GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>();

        if(Tracker.IsUsedHealthPotion())
            PlayerPrefs.SetInt ("LevelsWithoutHealth", 0);
        else
            PlayerPrefs.SetInt ("LevelsWithoutHealth", PlayerPrefs.GetInt ("LevelsWithoutHealth") + 1);


    }
    /// <summary>
    /// Adds to the counter for the given type by casting the enum to an index, so only values 0 to
    /// 2 fit, and it cannot work before Start allocates the array.
    /// </summary>
    public void AddScoreCardData(ScoreCardValues valueType, int data)
    {
        m_ScoreData[(int)valueType] += data;
    }
    /// <summary>
    /// Returns only the counter at index 1.
    /// </summary>
    public int ScorecardData()
    {
        return m_ScoreData[1];
    }
    // Use this for initialization
    void Start() 
    {
        // OnGUI pauses again each frame once m_CanShowScorecard is set.
        GameStateManager.GetInstance().ResumeGame();
        
        m_BackgroundRect = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
        m_BgAlphaValue = 0.0f;
        m_TitleAlphaValue = 0.0f; 
        m_SubTitleAlphaValue = 0.0f;
        m_timerAlphaValue = 0.0f;
        m_coinsEarnedTitleAlpha = 0.0f;
        m_OptionButtonAlpha = 0.0f;
        m_aplhaValueFShareScreenStats = 0;
        m_ReligareAlphaValue = 0.0f;
        
        m_CanShowTitle = false;
        m_CanShowStats = false;
        m_CanShowCoins = false;
        m_CanShowOptions = false;
        m_CanShowTime = false;
        m_CanFadoutScorecardCompletely = false;
        m_CanFadoutScreen1Details = false;

        m_SkipScreen1 = false;
        m_IsUnlockScreen1Faded = false;
        m_IsUnlockScreen2Faded = false;
        m_canShowAchievementScreen = false;
        m_canFadeOutFacebookScreen = false;

        m_SlamInTitleSmear = new SlamInImage();
        m_TitleSlamInText = new SlamInText();

        m_coinTicker = new TickingNumber();

        //Initialize unlock values
        m_SlamInUnlockTitleImage = new SlamInImage();
        m_SlamInUnlockTitle = new SlamInText();

        //Initilize First unlock alpha values
        m_SlamInUnlock1Icon = new SlamInImage();
        m_SlamInUnlock1IconTitleImage = new SlamInImage();
        m_SlamInUnlock1IconTitle = new SlamInText();

        m_alphaValue_Unlock1Subtitle = 0.0f;
        m_alphaValue_Unlock1IconSubtitle = 0.0f;
        m_alphaValue_Unlock1ContinueButton = 0.0f;

        m_CanShowUnlockIcon = false;
        m_CanShowUnlockContinueButton = false;

        //Initilize Second unlock alpha values
        m_SlamInUnlock2Icon = new SlamInImage();
        m_SlamInUnlock2IconTitleImage = new SlamInImage();
        m_SlamInUnlock2IconTitle = new SlamInText();

        m_alphaValue_Unlock2Subtitle = 0.0f;
        m_alphaValue_Unlock2IconSubtitle = 0.0f;
        m_alphaValue_Unlock2ContinueButton = 0.0f;

        m_CanShowUnlock2Icon = false;

        // The medal textures go to the stats manager, which draws the stat rows and the final
        // medal.
        m_statsManager = new ScorecardAttributesManager(m_MedalBronze, m_MedalSilver, m_MedalGold);


        m_ScoreData = new int[3];

        m_coinsEarned = 0;
        m_TimeTakenMinutes = 0;
        m_TimeTakenSeconds = 0;

        //Starting to Initialize the time padding
        m_levelTimeValues = new List<LevelRatingTimeValue>();
        // Eleven entries to match the eleven level names; GetLoadedLevelIndex picks one.
        for (int lvl = 0; lvl < 11; lvl++)
        {
            LevelRatingTimeValue ltv = new LevelRatingTimeValue();
            m_levelTimeValues.Add(ltv);
        }

        // Thresholds are in seconds: entry 6 (PalaceGrounds_Lvl01), for example, gives gold at 300
        // s, shown as 05:00, and silver at 360 s.
        m_levelTimeValues[0].TimeForGoldInSceconds = 180;
        m_levelTimeValues[0].TimeForSilverInSeconds = 240;

        m_levelTimeValues[1].TimeForGoldInSceconds = 180;
        m_levelTimeValues[1].TimeForSilverInSeconds = 260;

        m_levelTimeValues[2].TimeForGoldInSceconds = 180;
        m_levelTimeValues[2].TimeForSilverInSeconds = 260;

        m_levelTimeValues[3].TimeForGoldInSceconds = 180;
        m_levelTimeValues[3].TimeForSilverInSeconds = 260;

        m_levelTimeValues[4].TimeForGoldInSceconds = 180;
        m_levelTimeValues[4].TimeForSilverInSeconds = 260;

        m_levelTimeValues[5].TimeForGoldInSceconds = 180;
        m_levelTimeValues[5].TimeForSilverInSeconds = 260;

        m_levelTimeValues[6].TimeForGoldInSceconds = 300;
        m_levelTimeValues[6].TimeForSilverInSeconds = 360;

        m_levelTimeValues[7].TimeForGoldInSceconds = 360;
        m_levelTimeValues[7].TimeForSilverInSeconds = 440;

        m_levelTimeValues[8].TimeForGoldInSceconds = 360;
        m_levelTimeValues[8].TimeForSilverInSeconds = 440;

        m_levelTimeValues[9].TimeForGoldInSceconds = 360;
        m_levelTimeValues[9].TimeForSilverInSeconds = 500;

        m_levelTimeValues[10].TimeForGoldInSceconds = 500;
        m_levelTimeValues[10].TimeForSilverInSeconds = 660;

        

        // Hands the same list object to the stats manager, which rates the player's time against
        // it.
        m_statsManager.m_levelTimeValues = m_levelTimeValues;
        
	}

	// Update is called once per frame
    void Update()
    {
        // Reassigned every frame so the manager keeps pointing at this list.
        m_statsManager.m_levelTimeValues = m_levelTimeValues;


        if (m_CanShowStats)
        {
            //The little medal should correspond to the accuracy
            m_ScoreData[0] = (int)base.gameObject.GetComponent<StatTracker>().GetAccuracy();
            // totalTimeTakenIntheLevel is set by CalclulateLevelTime while the time row is drawn,
            // which happens before stats are enabled.
            m_statsManager.UpdateAttributeManager(m_ScoreData, totalTimeTakenIntheLevel);
        }

        if (m_CanShowCoins)
            m_coinTicker.UpdateTickingNumber(m_coinsEarned, 1.0f);

        // Runs every frame so font sizes follow the current screen width.
        SetFontSizeResolutionDependent();
        // Checked every frame; does nothing until a main menu or restart choice has faded the
        // screen out.
        LoadLevel();

        m_achievementScreen.Update();

        // Skipping stays on for the rest of this screen once set.
        if (m_SkipScreen1)
        {
            m_coinTicker.Skip = true;
            m_statsManager.Skip = true;
        }

        //Unlock Screens
        m_SlamInTitleSmear.Update();
        m_SlamInUnlockTitleImage.Update();
        m_SlamInUnlock1Icon.Update();
        m_SlamInUnlock1IconTitleImage.Update();

        m_SlamInUnlock2Icon.Update();
        m_SlamInUnlock2IconTitleImage.Update();
    }

    void SetFontSizeResolutionDependent()
    {

        // Sizes are fixed fractions of screen width: at 1280 pixels FS1 is 80, FS2 32, FS3 42, FS4
        // 47, FS5 29, FS6 33 and FS7 32, with integer division or the int cast dropping the
        // fraction.
        int FS1 = Screen.width / 16;
        int FS2 = Screen.width / 40;
		int FS3 = Screen.width/ 30;
        int FS4 = (int)(Screen.width / 27.0f);
        int FS5 = (int)(Screen.width / 44.0f);
        int FS6 = (int)(Screen.width / 38.0f);
        int FS7 = (int)(Screen.width / 40.0f);

        m_UnlockTitleStyle.fontSize = FS4;
        m_UnlockSubTitleStyle.fontSize = FS5;
        m_UnlockIconTitleStyle.fontSize = FS6;
        m_UnlockIconSubTitleStyle.fontSize = FS7;

        m_TitleStyle.fontSize = FS1;
        m_SubTitleStyle.fontSize = FS2;
        m_TimeStyle.fontSize = FS2;
        m_statsGUIStyle.fontSize = FS2;
        m_coinsGUIStyle.fontSize = FS2;
        m_ButtonStyle.fontSize = FS2;
		m_FShareTitleStyle.fontSize = FS2;
		m_FShareButtonSubTitleStyle.fontSize = FS3;
    }

    /// <summary>
    /// Single-panel variant for the fifth court room level: Continue stores UnlockedPalaceGround
    /// and raises unlockScreenIndex to 1, which fades the icon parts, and once they are gone
    /// m_IsUnlockScreen1Faded lets OnGUI move on to the next scene.
    /// </summary>
    void UnlockedLevelScreen(bool CanShow)
    {
        if (CanShow)
        {

            // Rect is a struct, so the copy can be moved without shifting the scorecard smear; y
            // grows by 1.5% of screen height.
            Rect offsetSmearRect = m_titleSmearRect;

            offsetSmearRect.y += 0.015f;

            m_SlamInUnlockTitleImage.Draw(ConvertRectToScreenSpace(offsetSmearRect), m_bloodSmearTexture);
            // Title text slams in only after the smear finishes.
            if (m_SlamInUnlockTitleImage.isSlamInDone)
            {
                m_SlamInUnlockTitle.Draw(ConvertRectToScreenSpace(m_titleRect), m_UnlockTitleStyle, "LOCATION UNLOCKED!");
            }

            if (m_SlamInUnlockTitleImage.isSlamInDone && m_SlamInUnlockTitle.isSlamInDone)
            {
                // The fade sets GUI.color for the label below; ResetAlpha undoes it afterwards.
                if (unlockScreenIndex > 1)
                {
                    FadeOut(ref m_alphaValue_Unlock1Subtitle, 0.5f);

                }
                else
                {
                    if (FadeIn(ref m_alphaValue_Unlock1Subtitle, 0.5f, false))
                    {
                        // The icon panel starts only once the subtitle is fully opaque.
                        m_CanShowUnlockIcon = true;
                    }
                }

                GUI.Label(ConvertRectToScreenSpace(m_SubtitleRect), "Another part of the kingdom burns with enemy's presence", m_UnlockSubTitleStyle);
                ResetAlpha();

            }

            if (m_CanShowUnlockContinueButton)
            {
                // Continue stays visible through indices 0 and 1 and fades only from 2.
                if (unlockScreenIndex <= 1)
                {
                    FadeIn(ref m_alphaValue_Unlock1ContinueButton, 0.5f, false);
                }

                else
                {
                    FadeOut(ref m_alphaValue_Unlock1ContinueButton, 0.5f);
                }

                if (GUI.Button(ConvertRectToScreenSpace(m_ContinueButtonRect), "Continue", m_ButtonStyle))
                {
                    // Persists the unlock; each press raises the index by one.
                    PlayerPrefs.SetInt("UnlockedPalaceGround", 1);
                    unlockScreenIndex += 1;
                }

                ResetAlpha();
            }

            if (m_CanShowUnlockIcon)
            {
                if (!m_IsUnlockScreen1Faded)
                {
                    // Tested before this frame's fade-out calls, so the flag flips on the frame
                    // after the subtitle alpha and both images have reached zero.
                    if (m_alphaValue_Unlock1IconSubtitle == 0.0f &&
                        m_SlamInUnlock1Icon.isFadeOutDone && m_SlamInUnlock1IconTitleImage.isFadeOutDone)
                    {
                        m_IsUnlockScreen1Faded = true;
                    }

                    // From index 1 the icon, its smear and its title fade out.
                    if (unlockScreenIndex > 0)
                    {
                        m_SlamInUnlock1Icon.FadeOutItem(0.5f);
                        m_SlamInUnlock1IconTitleImage.FadeOutItem(0.5f);
                        m_SlamInUnlock1IconTitle.FadeOutItem(0.5f);
                    }
                    // Each part waits for the one before it to finish slamming in: icon, then
                    // smear, then title text.
                    m_SlamInUnlock1Icon.Draw(ConvertRectToScreenSpace(m_UnlockIconRect), levelUnlockIcon);

                    if (m_SlamInUnlock1Icon.isSlamInDone)
                    {
                        m_SlamInUnlock1IconTitleImage.Draw(ConvertRectToScreenSpace(m_IconTitleImageRect), m_bloodSmearTexture);

                        if (m_SlamInUnlock1IconTitleImage.isSlamInDone)
                        {
                            m_SlamInUnlock1IconTitle.Draw(ConvertRectToScreenSpace(m_IconTitleTextRect), m_UnlockIconTitleStyle, "PALACE GROUNDS");
                        }
                    }

                    if (m_SlamInUnlock1Icon.isSlamInDone && m_SlamInUnlock1IconTitleImage.isSlamInDone &&
                        m_SlamInUnlock1IconTitle.isSlamInDone)
                    {
                        // The subtitle fades in only at index 0, and its completion reveals
                        // Continue.
                        if (unlockScreenIndex == 0)
                        {
                            if (FadeIn(ref m_alphaValue_Unlock1IconSubtitle, 0.5f, false))
                            {
                                m_CanShowUnlockContinueButton = true;
                            }
                        }

                        else
                        {
                            FadeOut(ref m_alphaValue_Unlock1IconSubtitle, 0.5f);
                        }
                        GUI.Label(ConvertRectToScreenSpace(m_IconSubTitleTextRect), "The Royal Palace grounds was once a place of peace " +
                            "and tranquility, but now it burns in the ashes of its former self.", m_UnlockIconSubTitleStyle);
                        ResetAlpha();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tutorial variant with two panels sharing one title, subtitle and Continue button: index 0
    /// shows the first icon, Continue to 1 fades it and, once m_IsUnlockScreen1Faded is set, shows
    /// the second, and Continue to 2 fades the title and second panel until m_IsUnlockScreen2Faded
    /// lets OnGUI switch to the scorecard.
    /// </summary>
    void UnlockScreen(bool CanShow)
    {
        if (CanShow)
        {
            if (unlockScreenIndex > 1)
            {
                // At index 2 the shared title smear and text fade out with the rest.
                m_SlamInUnlockTitleImage.FadeOutItem(0.5f);
                m_SlamInUnlockTitle.FadeOutItem(0.5f);
            }
            Rect offsetSmearRect = m_titleSmearRect;

            offsetSmearRect.y += 0.015f;

            m_SlamInUnlockTitleImage.Draw(ConvertRectToScreenSpace(offsetSmearRect), m_bloodSmearTexture);
            if (m_SlamInUnlockTitleImage.isSlamInDone)
            {
                m_SlamInUnlockTitle.Draw(ConvertRectToScreenSpace(m_titleRect), m_UnlockTitleStyle, "SUPPORT POWER UNLOCKED!");
            }

            if (m_SlamInUnlockTitleImage.isSlamInDone && m_SlamInUnlockTitle.isSlamInDone)
            {
                if (unlockScreenIndex > 1)
                {
                    FadeOut(ref m_alphaValue_Unlock1Subtitle, 0.5f);

                }
                else
                {
                    if (FadeIn(ref m_alphaValue_Unlock1Subtitle, 0.5f, false))
                    {
                        m_CanShowUnlockIcon = true;
                    }
                }

                GUI.Label(ConvertRectToScreenSpace(m_SubtitleRect), "You have been blessed with the power of destruction", m_UnlockSubTitleStyle);
                ResetAlpha();

            }

            if (m_CanShowUnlockContinueButton)
            {
                if (unlockScreenIndex <= 1)
                {
                    FadeIn(ref m_alphaValue_Unlock1ContinueButton, 0.5f, false);
                }

                else
                {
                    FadeOut(ref m_alphaValue_Unlock1ContinueButton, 0.5f);
                }

                if (GUI.Button(ConvertRectToScreenSpace(m_ContinueButtonRect), "Continue", m_ButtonStyle))
                {
                    unlockScreenIndex += 1;
                }

                ResetAlpha();
            }

            if (m_CanShowUnlockIcon)
            {
                if (!m_IsUnlockScreen1Faded)
                {
                    if (m_alphaValue_Unlock1IconSubtitle == 0.0f &&
                        m_SlamInUnlock1Icon.isFadeOutDone && m_SlamInUnlock1IconTitleImage.isFadeOutDone)
                    {
                        m_IsUnlockScreen1Faded = true;
                    }

                    if (unlockScreenIndex > 0)
                    {
                        m_SlamInUnlock1Icon.FadeOutItem(0.5f);
                        m_SlamInUnlock1IconTitleImage.FadeOutItem(0.5f);
                        m_SlamInUnlock1IconTitle.FadeOutItem(0.5f);
                    }
                    m_SlamInUnlock1Icon.Draw(ConvertRectToScreenSpace(m_UnlockIconRect), m_UnlockIcon1);

                    if (m_SlamInUnlock1Icon.isSlamInDone)
                    {
                        m_SlamInUnlock1IconTitleImage.Draw(ConvertRectToScreenSpace(m_IconTitleImageRect), m_bloodSmearTexture);

                        if (m_SlamInUnlock1IconTitleImage.isSlamInDone)
                        {
                            m_SlamInUnlock1IconTitle.Draw(ConvertRectToScreenSpace(m_IconTitleTextRect), m_UnlockIconTitleStyle, "REIGN OF ARROWS");
                        }
                    }

                    if (m_SlamInUnlock1Icon.isSlamInDone && m_SlamInUnlock1IconTitleImage.isSlamInDone &&
                        m_SlamInUnlock1IconTitle.isSlamInDone)
                    {
                        if (unlockScreenIndex == 0)
                        {
                            if (FadeIn(ref m_alphaValue_Unlock1IconSubtitle, 0.5f, false))
                            {
                                m_CanShowUnlockContinueButton = true;
                            }
                        }

                        else
                        {
                            FadeOut(ref m_alphaValue_Unlock1IconSubtitle, 0.5f);
                        }
                        GUI.Label(ConvertRectToScreenSpace(m_IconSubTitleTextRect), "Your enemies will have nowhere to hide once you call in " +
                            "this hailstorm of arrows to bring them to their knees.", m_UnlockIconSubTitleStyle);
                        ResetAlpha();
                    }
                }

                else if (m_IsUnlockScreen1Faded && !m_IsUnlockScreen2Faded)
                {

                    // Ends the panel once its subtitle alpha and both images are at zero.
                    if (m_alphaValue_Unlock2IconSubtitle == 0.0f &&
                        m_SlamInUnlock2Icon.isFadeOutDone && m_SlamInUnlock2IconTitleImage.isFadeOutDone)
                    {
                        m_IsUnlockScreen2Faded = true;
                    }

                    if (unlockScreenIndex > 1)
                    {
                        m_SlamInUnlock2Icon.FadeOutItem(0.5f);
                        m_SlamInUnlock2IconTitleImage.FadeOutItem(0.5f);
                        m_SlamInUnlock2IconTitle.FadeOutItem(0.5f);
                    }
                    m_SlamInUnlock2Icon.Draw(ConvertRectToScreenSpace(m_UnlockIconRect), m_UnlockIcon2);

                    if (m_SlamInUnlock2Icon.isSlamInDone)
                    {
                        m_SlamInUnlock2IconTitleImage.Draw(ConvertRectToScreenSpace(m_IconTitleImageRect), m_bloodSmearTexture);

                        if (m_SlamInUnlock2IconTitleImage.isSlamInDone)
                        {
                            m_SlamInUnlock2IconTitle.Draw(ConvertRectToScreenSpace(m_IconTitleTextRect), m_UnlockIconTitleStyle, "CATAPULT");
                        }
                    }

                    if (m_SlamInUnlock2Icon.isSlamInDone && m_SlamInUnlock2IconTitleImage.isSlamInDone &&
                        m_SlamInUnlock2IconTitle.isSlamInDone)
                    {
                        // Unlike the first panel, finishing this fade reveals nothing new, since
                        // Continue is already showing.
                        if (unlockScreenIndex == 1)
                        {
                            FadeIn(ref m_alphaValue_Unlock2IconSubtitle, 0.5f, false);
                        }
                        else
                        {
                            FadeOut(ref m_alphaValue_Unlock2IconSubtitle, 0.5f);
                        }
                        GUI.Label(ConvertRectToScreenSpace(m_IconSubTitleTextRect), "Unleash this deadly boulder of fire from the skies to wreck " +
                            "havoc upon your enemies.", m_UnlockIconSubTitleStyle);
                        ResetAlpha();
                    }
                }

            }


        }
    }
    

    void AchievementScreen(bool CanShow)
    {
        // Draws the achievement screen only when asked.
        if (CanShow)
        {
            m_achievementScreen.Draw();
        }

    }

    bool IsUnlockScreen1FadedOut()
    {
        // Exact comparison works because MoveTowards lands exactly on its target of 0.
        if (m_alphaValue_Unlock1IconSubtitle == 0.0f)
        {
            return true;
        }

        return false;
    }

    bool IsUnlockScreen2FadedOut()
    {
        // All three second-panel alphas must be at zero.
        if (m_alphaValue_Unlock2Subtitle == 0.0f && m_alphaValue_Unlock2IconSubtitle == 0.0f &&
            m_alphaValue_Unlock2ContinueButton == 0.0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Share prompt shown after Next: it fades in until Skip is pressed, then fades out, and
    /// reaching zero sets m_canShowAchievementScreen. The share button starts a coroutine and
    /// leaves the prompt in place.
    /// </summary>
    void FacebookScreen()
    {

        if (m_canFadeOutFacebookScreen)
        {

            if (FadeOut(ref m_aplhaValueFShareScreenStats, 0.5f))
            {
                m_canShowAchievementScreen = true;

            }
        }
        else
        {
            FadeIn(ref m_aplhaValueFShareScreenStats, 0.5f, false);
        }

        // Every label and button below is drawn with the alpha just set.
        GUI.Label(ConvertRectToScreenSpace(m_facebookShareTitle), "Would you like to share your score on Facebook ?", m_FShareTitleStyle);

        if (GUI.Button(ConvertRectToScreenSpace(m_facebookShareButton), "NextLevel", m_FShareButtonStyle))
        {
            string message = "I am crushing the enemy forces and have completed yet another level";
            StartCoroutine(MeldeLia.SingleTon<MeldeLia.PrivadorFb>.Instance.FBShare(
                "bit.ly/1en5h9q",
                message,
                "http://apkleecher.com/icon/Kochadaiiyaan_Reign_of_Arrows_0.5.png",
                null)
            );
        }

        GUI.Label(ConvertRectToScreenSpace(m_facebookShareButtonTitle), "Share", m_FShareButtonSubTitleStyle);

        if (GUI.Button(ConvertRectToScreenSpace(m_SkipButton), "Skip", m_ButtonStyle))
        {
            m_canFadeOutFacebookScreen = true;
        }

        ResetAlpha();

    }

    /// <summary>
    /// Draws the scorecard blocks in a fixed order; each block sets the flag for the next, so a
    /// block first appears one frame after the one before it finishes.
    /// </summary>
    void Scorecard()
    {
        if (m_CanShowTitle)
        {
            // Leaving through main menu or restart, or pressing Skip on the share prompt, fades
            // the title away.
            if (m_canFadeOutFacebookScreen || m_CanFadoutScorecardCompletely)
            {
                m_SlamInTitleSmear.FadeOutItem(0.5f);
                m_TitleSlamInText.FadeOutItem(0.5f);
            }

            m_SlamInTitleSmear.Draw(ConvertRectToScreenSpace(m_titleSmearRect), m_bloodSmearTexture);
            if (m_SlamInTitleSmear.isSlamInDone)
            {
                m_TitleSlamInText.Draw(ConvertRectToScreenSpace(m_titleRect), m_TitleStyle, "VICTORY!");
            }

            if (m_SlamInTitleSmear.isSlamInDone && m_TitleSlamInText.isSlamInDone)
            {
                if (!m_canFadeOutFacebookScreen && !m_CanFadoutScorecardCompletely)
                {
                    // The subtitle finishing its fade-in starts the time row.
                    if (FadeIn(ref m_SubTitleAlphaValue, 0.5f, false))
                    {
                        m_CanShowTime = true;
                    }
                }
                else
                {
                    FadeOut(ref m_SubTitleAlphaValue, 0.5f);
                }

                GUI.Label(ConvertRectToScreenSpace(m_SubtitleRect), "your enemies tremble in fear!", m_SubTitleStyle);
                ResetAlpha();

            }
            // Restores alpha even when the subtitle block did not run.
            ResetAlpha();
        }

        if (m_CanShowTime)
        {
            // Clicks are watched only while the time row is shown.
            ScorecardScreenSkipCheck();
            if (!m_CanFadoutScorecardCompletely && !m_CanFadoutScreen1Details)
            {
                // With skip on, the row shows at full alpha at once and true comes back, enabling
                // stats the same frame.
                if (FadeIn(ref m_timerAlphaValue, 0.5f, m_SkipScreen1))
                {
                    m_CanShowStats = true;
                }
            }
            if (m_CanFadoutScorecardCompletely || m_CanFadoutScreen1Details)
            {
                FadeOut(ref m_timerAlphaValue, 0.5f);
            }

            
            // Computes the times once; later calls find the fields set and do nothing.
            CalclulateLevelTime();

            string Seconds = null;
            // Pads single digits, so a gold time of 180 s reads 03:00.
            if (GoldTimeInSeconds.ToString().Length < 2)
                Seconds = GoldTimeInSeconds.ToString().Insert(0, "0");
            else
                Seconds = GoldTimeInSeconds.ToString();

            string Minutes = null;
            if (GoldTimeInMinutes.ToString().Length < 2)
                Minutes = GoldTimeInMinutes.ToString().Insert(0, "0");
            else
                Minutes = GoldTimeInMinutes.ToString();

            // The gold medal icon sits left of the time label: a copy of the time rect moved 0.12
            // screen widths left, 0.03 narrower and 0.02 taller.
            Rect medalGoldRect = m_timeRect;
            medalGoldRect.x -= 0.12f;
            medalGoldRect.width -= 0.03f;
            medalGoldRect.height += 0.02f;

            GUI.DrawTexture(ConvertRectToScreenSpace(medalGoldRect), m_MedalGold);
            // This row shows the gold target time, not the player's time.
            GUI.Label(ConvertRectToScreenSpace(m_timeRect), "Time  " + Minutes + ":" + Seconds, m_TimeStyle);
            ResetAlpha();
        }

        if (m_CanShowStats)
        {
            // Labels come from enum names with the first five characters cut off, so eSCV_Accuracy
            // gives Accuracy; the third label is replaced with Time Taken.
            string[] LocalizedScoreCardValueString = new string[3];
            ScoreCardValues counter = ScoreCardValues.eSCV_Accuracy;

            for (int i = 0; i < 3; i++)
            {
                string temp = counter.ToString();
                LocalizedScoreCardValueString[i] = temp.Substring(5);

                counter += 1;
                if (i == 2)
                    LocalizedScoreCardValueString[i] = "Time Taken";
            }

            string Seconds = null;
            if (m_TimeTakenSeconds.ToString().Length < 2)
                Seconds = m_TimeTakenSeconds.ToString().Insert(0, "0");
            else
                Seconds = m_TimeTakenSeconds.ToString();

            string Minutes = null;
            if (m_TimeTakenMinutes.ToString().Length < 2)
                Minutes = m_TimeTakenMinutes.ToString().Insert(0, "0");
            else
                Minutes = m_TimeTakenMinutes.ToString();

            // The player's own time, for example 185 s gives 03:05.
            string Time = Minutes + ":" + Seconds;
           
            m_statsManager.DrawAttibuteManager(ConvertRectToScreenSpace(m_statsRect), (m_statsColumnDifference * Screen.height),
                (m_statsRowDifference * Screen.width), m_statsGUIStyle, LocalizedScoreCardValueString, 
                ConvertRectToScreenSpace(m_FinalMedalRect), ConvertRectToScreenSpace(m_FinalMedalLabelRect), Time );

            // Coins start only after the stats manager reports its counting finished.
            if (m_statsManager.IsStatsCountingCompletelyDone)
                m_CanShowCoins = true;
        }

        if (m_CanShowCoins)
        {
            if (!m_CanFadoutScorecardCompletely && !m_CanFadoutScreen1Details)
            {
                // The coin block does not wait for its fade; the ticker finishing is what enables
                // the options.
                FadeIn(ref m_coinsEarnedTitleAlpha, 0.5f, m_SkipScreen1);

                m_coinTicker.FadeInItem(0.5f);
            }

            if (m_CanFadoutScorecardCompletely || m_CanFadoutScreen1Details)
            {
                m_coinTicker.FadeOutItem(0.5f);
                FadeOut(ref m_coinsEarnedTitleAlpha, 0.5f);
            }

            GUI.Label(ConvertRectToScreenSpace(m_coinsTitleRect), "Coins Earned", m_coinsGUIStyle);

            GUI.DrawTexture(ConvertRectToScreenSpace(m_coinsIconRect), m_coinsTexture);

            //Numbers will tick to the number of coins earned
            m_coinTicker.DrawTickingNumber(ConvertRectToScreenSpace(m_coinsNumberRect), m_coinsGUIStyle);

            if (m_coinTicker.IsTickingDone)
            {
                m_CanShowOptions = true;
            }
            ResetAlpha();

        }

        // Hidden for good once the share prompt has been shown.
        if (m_CanShowOptions && !m_IsScreen1FadedOut)
        {
            if (!m_CanFadoutScorecardCompletely && !m_CanFadoutScreen1Details)
            {
                FadeIn(ref m_OptionButtonAlpha, 0.5f, m_SkipScreen1);
            }

            if (m_CanFadoutScorecardCompletely || m_CanFadoutScreen1Details)
            {
                FadeOut(ref m_OptionButtonAlpha, 0.5f);

            }

            if (GUI.Button(ConvertRectToScreenSpace(m_MainMenuButton), "MainMenu", m_ButtonStyle))
            {
                // Indices 0 to 9 have a next name in ListOfLevelNames; from CourtRoom_Lvl05 (5)
                // this unlocks PalaceGrounds_Lvl01.
                if(GetLoadedLevelIndex() < 10)
                    PlayerPrefs.SetInt(ListOfLevelNames[GetLoadedLevelIndex() + 1], 1); //Unlock the next level too
                // Fades the whole scorecard including the background; LoadLevel acts once the
                // alphas reach zero.
                m_CanFadoutScorecardCompletely = true;
                m_statsManager.FadeOut = true;
                levelNumber = 1;
            }
            if (GUI.Button(ConvertRectToScreenSpace(m_RestartButton), "Restart", m_ButtonStyle))
            {
                if(GetLoadedLevelIndex() < 10)
                    PlayerPrefs.SetInt(ListOfLevelNames[GetLoadedLevelIndex() + 1], 1); //Unlock the next level too
                m_CanFadoutScorecardCompletely = true;
                m_statsManager.FadeOut = true;
                levelNumber = 2;
            }

            // Index 10 is the last level, so it shows Continue and unlocks nothing, which keeps
            // the array index in range; unknown scenes map to 0 and get NextLevel.
            if (GetLoadedLevelIndex() != 10)
            {
                if (GUI.Button(ConvertRectToScreenSpace(m_NextlevelButton), "NextLevel", m_ButtonStyle))
                {
                    PlayerPrefs.SetInt(ListOfLevelNames[GetLoadedLevelIndex() + 1], 1); //Unlock the next level too
                    // Fades only the detail rows and keeps the background; once the options alpha
                    // is zero OnGUI shows the share prompt.
                    m_CanFadoutScreen1Details = true;
                    m_statsManager.FadeOut = true;

                }
            }
            else
            {
                if (GUI.Button(ConvertRectToScreenSpace(m_NextlevelButton), "Continue", m_ButtonStyle))
                {
                    m_CanFadoutScreen1Details = true;
                    m_statsManager.FadeOut = true;

                }
            }
            ResetAlpha();
        }
    }
    
    /// <summary>
    /// Runs its body only while both time fields are zero, so the time is captured the first time
    /// the time row is drawn: 185.7 s since load gives 5 seconds (185.7 mod 60, truncated) and 3
    /// minutes. It also updates the potion streak and splits the gold threshold the same way.
    /// </summary>
    void CalclulateLevelTime()
    {
        if (m_TimeTakenMinutes == 0 && m_TimeTakenSeconds == 0)
        {
            float timerTemp = Time.timeSinceLevelLoad % 60;

            m_TimeTakenSeconds = (int)timerTemp;

            float timerTemp2 = Time.timeSinceLevelLoad / 60f;
            m_TimeTakenMinutes = Mathf.FloorToInt(timerTemp2);

            totalTimeTakenIntheLevel = (int)Time.timeSinceLevelLoad;
            CountLevelsWithoutHealth();


            // Unknown scenes map to index 0 and use the tutorial thresholds.
            int goldValue = m_levelTimeValues[GetLoadedLevelIndex()].TimeForGoldInSceconds;
            float timerTemp3 = goldValue % 60;

            GoldTimeInSeconds = (int)timerTemp3;

            float timerTemp4 = goldValue / 60f;
            GoldTimeInMinutes = Mathf.FloorToInt(timerTemp4);
        }
    }
    /// <summary>
    /// Pauses the game on every GUI pass while the scorecard is up and picks what to draw: tutorial
    /// unlock panels, then the scorecard, then on the fifth court room level the location unlock
    /// panel, then a scene change.
    /// </summary>
    void OnGUI()
    {
        if (m_CanShowScorecard)
        {
            GameStateManager.GetInstance().PauseGame(1);
            if (!m_CanFadoutScorecardCompletely)
            {

                // Fading toward 0.7 at 0.5 per second takes 1.4 s from zero; reaching it starts
                // the title.
                if (FadeInSemiTransparent(ref m_BgAlphaValue, 0.5f, false))
                {
                    m_CanShowTitle = true;
                }

            }
            else
            {
                FadeOut(ref m_BgAlphaValue, 0.5f);

            }
            // Drawn with the background alpha, then reset so later elements are unaffected.
            GUI.DrawTexture(m_BackgroundRect, m_BackGround);
            ResetAlpha();


            // Tutorial scenes show the unlock panels first; the scorecard follows only after the
            // second panel fades.
            if (Application.loadedLevelName.Contains("Tutorial") && !m_IsUnlockScreen2Faded)
            {
                UnlockScreen(m_CanShowTitle);
            }
            else
            {
                if (!m_canShowAchievementScreen)
                    Scorecard();

                else
                {

                    if (Application.loadedLevelName.Contains("CourtRoom_Lvl05") && !m_IsUnlockScreen1Faded)
                    {

                        
                        UnlockedLevelScreen(m_CanShowTitle);
                    }
                    else
                    {
                        // Resumes before any scene change; each level maps to the next, with the
                        // target stored in loadingControl.levelToLoadName and the loading scene
                        // opened.
                        GameStateManager.GetInstance().ResumeGame();
                        switch (Application.loadedLevelName)
                        {
                            case "Tutorial_Level":
                                loadingControl.levelToLoadName = "CourtRoom_Lvl01";
                                Application.LoadLevel("loading");
                                break;
                            case "CourtRoom_Lvl01":
                                loadingControl.levelToLoadName = "CourtRoom_Lvl02";
                                Application.LoadLevel("loading");
                                break;
                            case "CourtRoom_Lvl02":
                                loadingControl.levelToLoadName = "CourtRoom_Lvl03";
                                Application.LoadLevel("loading");
                                break;
                            case "CourtRoom_Lvl03":
                                loadingControl.levelToLoadName = "CourtRoom_Lvl04";
                                Application.LoadLevel("loading");
                                break;
                            case "CourtRoom_Lvl04":
                                loadingControl.levelToLoadName = "CourtRoom_Lvl05";
                                Application.LoadLevel("loading");
                                break;
                            // The fifth level of each area returns to MainMenu instead of
                            // continuing.
                            case "CourtRoom_Lvl05":
                                loadingControl.levelToLoadName = "MainMenu";
                                Application.LoadLevel("loading");
                                break;
                            case "PalaceGrounds_Lvl01":
                                loadingControl.levelToLoadName = "PalaceGrounds_Lvl02";
                                Application.LoadLevel("loading");
                                break;
                            case "PalaceGrounds_Lvl02":
                                loadingControl.levelToLoadName = "PalaceGrounds_Lvl03";
                                Application.LoadLevel("loading");
                                break;
                            case "PalaceGrounds_Lvl03":
                                loadingControl.levelToLoadName = "PalaceGrounds_Lvl04";
                                Application.LoadLevel("loading");
                                break;
                            case "PalaceGrounds_Lvl04":
                                loadingControl.levelToLoadName = "PalaceGrounds_Lvl05";
                                Application.LoadLevel("loading");
                                break;
                            case "PalaceGrounds_Lvl05":
                                loadingControl.levelToLoadName = "MainMenu";
                                Application.LoadLevel("loading");
                                break;
                            // Scenes not listed continue to CourtRoom_Lvl01.
                            default:
                                loadingControl.levelToLoadName = "CourtRoom_Lvl01";
                                Application.LoadLevel("loading");
                                break;
                        }
                    }
                }
                // After Next, once the option buttons have faded to zero, the share prompt is
                // drawn and screen one is marked as faded.
                if (m_OptionButtonAlpha == 0.0f && m_CanFadoutScreen1Details)
                {
                    FacebookScreen();
                    m_IsScreen1FadedOut = true;
                }
            }
        }
    }

    bool IsScorecardScreen1CompletemlyFadedOut()
    {
        // An exact zero test works because FadeOut uses MoveTowards, which lands on 0.
        if (m_BgAlphaValue == 0.0f && m_TitleAlphaValue == 0.0f && m_SubTitleAlphaValue == 0.0f
            && m_timerAlphaValue == 0.0f && m_coinsEarnedTitleAlpha == 0.0f && m_OptionButtonAlpha == 0.0f)
        {
            return true;
        }

        return false;


    }

    bool IsScorecardScreen2CompletemlyFadedOut()
    {
        // Same as screen one, but checks the share prompt alpha in place of the option buttons.
        if (m_BgAlphaValue == 0.0f && m_TitleAlphaValue == 0.0f && m_SubTitleAlphaValue == 0.0f
            && m_timerAlphaValue == 0.0f && m_coinsEarnedTitleAlpha == 0.0f && m_aplhaValueFShareScreenStats == 0.0f)
        {
            return true;
        }

        return false;
    }
    void ScorecardScreenSkipCheck()
    {
        // A left mouse press this frame turns skipping on.
        if (Input.GetMouseButtonDown(0) )
        {
            m_SkipScreen1 = true;
        }
    }

    void LoadLevel()
    {
        // levelNumber 1 goes to MainMenu through the loading scene and 2 reloads the current
        // scene; 0 does nothing, so the zero alphas before the scorecard appears cause no load.
        if (IsScorecardScreen1CompletemlyFadedOut() )
        {
            if (levelNumber == 1)
            {
                loadingControl.levelToLoadName = "MainMenu";
                Application.LoadLevel("loading");
                GameStateManager.GetInstance().ResumeGame();
            }
            else if (levelNumber == 2)
            {

                GameStateManager.GetInstance().ResumeGame();
                Application.LoadLevel(Application.loadedLevel);
            }
        }

    }

    //-------------------------
    // FADE FUNCTIONS

    public static bool FadeInSemiTransparent(ref float ControllerVar, float fadeInSpeed, bool SkipFade)
    {
        // Moves the caller's alpha toward 0.7 by speed times frame time, writes it into GUI.color
        // and returns true on arrival; skip shows 0.7 at once but leaves ControllerVar where it
        // was.
        Color color = GUI.color;
        ControllerVar = Mathf.MoveTowards(ControllerVar, 0.7f, Time.deltaTime * fadeInSpeed);

        color.a = ControllerVar;

        if (SkipFade)
        {
            color.a = 0.7f;
        }

        GUI.color = color;

        // Exact comparison works because MoveTowards returns the target itself once within one
        // step.
        if (color.a == 0.7f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same as FadeInSemiTransparent but targets full opacity; at speed 0.5 a fade from 0 takes 2
    /// seconds, and GUI.color stays changed until ResetAlpha.
    /// </summary>
    public static bool FadeIn(ref float ControllerVar, float fadeInSpeed, bool SkipFade)
    {
        Color color = GUI.color;
        ControllerVar = Mathf.MoveTowards(ControllerVar, 1.0f, Time.deltaTime * fadeInSpeed);

        color.a = ControllerVar ;

        if (SkipFade)
        {
            color.a = 1.0f;
        }

        GUI.color = color;


        if (color.a == 1.0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Moves alpha toward 0, applies it to GUI.color and returns true once it is exactly 0.
    /// </summary>
    public static bool FadeOut(ref float ControllerVar, float fadeOutSpeed)
    {
        Color color = GUI.color;
        ControllerVar = Mathf.MoveTowards(ControllerVar, 0.0f, Time.deltaTime * fadeOutSpeed);

        color.a = ControllerVar;
        GUI.color = color;

        if (color.a == 0.0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Restores full opacity so a faded element does not carry its alpha into later GUI calls.
    /// </summary>
    public static void ResetAlpha()
    {
        Color color = GUI.color;
        color.a = 1.0f;
        GUI.color = color;
    }
    //-------------------------

    //Converting rects to current screen Space
    public static Rect ConvertRectToScreenSpace(float x, float y, float width, float height)
    {
        // Inputs are screen fractions with x and y as the centre, and the result is a pixel rect
        // from its top-left corner: on 1280x720, (0.5, 0.5, 0.2, 0.1) gives x 512, y 324, width
        // 256 and height 72.
        float axisX = x * Screen.width;
        float axisY = y * Screen.height;
        float axisW = width * Screen.width;
        float axisH = height * Screen.height;

        Rect newrect = new Rect(axisX - (axisW / 2.0f), axisY - (axisH / 2.0f), axisW, axisH);

        return newrect;
    }
    /// <summary>
    /// Rect overload doing the same conversion.
    /// </summary>
    public static Rect ConvertRectToScreenSpace(Rect rect)
    {
        float x = rect.x;
        float y = rect.y;
        float w = rect.width;
        float h = rect.height;


        float axisX = x * Screen.width;
        float axisY = y * Screen.height;
        float axisW = w * Screen.width;
        float axisH = h * Screen.height;

        Rect newrect = new Rect(axisX - (axisW / 2.0f), axisY - (axisH / 2.0f), axisW, axisH);

        return newrect;
    }
    //For some odd shapes such as slmS
    public static Rect ConvertSpecialRectToScreenSpace(Rect rect)
    {

        // Height is taken from the width and scaled by screen width, so the result is a pixel
        // square: width 0.1 on a 1280-wide screen gives 128 by 128, centred on x and y.
        float x = rect.x;
        float y = rect.y;
        float w = rect.width;
        float h = rect.width;

        float axisX = x * Screen.width;
        float axisY = y * Screen.height;
        float axisW = w * Screen.width;
        float axisH = h * Screen.width;

        Rect returnRect = new Rect(axisX - (axisW / 2.0f), axisY - (axisH / 2.0f), axisW, axisH);


        return returnRect;

    }
    /// <summary>
    /// Maps the scene name to its position in ListOfLevelNames and m_levelTimeValues; any other
    /// scene returns 0, the same as the tutorial.
    /// </summary>
    public static int GetLoadedLevelIndex()
    {
        switch (Application.loadedLevelName)
        {
            case "Tutorial_Level":
                return 0;
            case "CourtRoom_Lvl01":
                return 1;
            case "CourtRoom_Lvl02":
                return 2;
            case "CourtRoom_Lvl03":
                return 3;
            case "CourtRoom_Lvl04":
                return 4;
            case "CourtRoom_Lvl05":
                return 5;
            case "PalaceGrounds_Lvl01":
                return 6;
            case "PalaceGrounds_Lvl02":
                return 7;
            case "PalaceGrounds_Lvl03":
                return 8;
            case "PalaceGrounds_Lvl04":
                return 9;
            case "PalaceGrounds_Lvl05":
                return 10;
            default:
                return 0;
        }
    }
}
