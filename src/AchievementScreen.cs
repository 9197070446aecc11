/*
 * Runs the achievements panel of the end-of-level scorecard. The title slams in and the subtitle
 * follows. Then a grid of ten achievement icons fades in, and a reward banner plays for each newly
 * unlocked achievement in turn. AchievementScreen owns ten AchievementStats, one per achievement
 * index, and each frame pushes its skip and fadeout flags down to them before calling their
 * Update. Draw must run alongside Update, because Draw sets CanShowAchievementStats once the
 * subtitle has faded in and sets fadeout when Continue is pressed. When the fade-out finishes,
 * Update resumes the game and loads the next level through the loading scene.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Animation state for one achievement slot: the grid icon (Image) plus five reward-banner pieces
/// that are drawn only while the slot is flagged as newly unlocked.
/// </summary>
[System.Serializable]
public class AchievementStats
{
	private ScaleAndFadeInImage Image;
	private SlamInImage TitleSmear;
	private SlamInText TitleText;
	private SlamInImage TitleIcon;
	private ScaleAndFadeInText RewardValue;
	private ScaleAndFadeInImage RewardIcon;

	/// <summary>
	/// Either unlock flag lets the grid icon show as unlocked; only IsNewlyUnlocked drives the
	/// reward banner and its timed fade-out.
	/// </summary>
	public bool IsAlreadyUnlocked;
	public bool IsNewlyUnlocked;
	public bool FadeOutReward;
	public bool FadeOutAchievementIcon;
	public bool Skip;

	/// <summary>
	/// Seconds the reward banner stays up before FadeOutReward is raised, counted up with frame
	/// time in DelayCounterForNextItem; Skip zeroes both so the banner fades at once.
	/// </summary>
	private float DelayForNextItem;
	private float DelayCounterForNextItem;

	public AchievementStats()
	{
		Image = new ScaleAndFadeInImage();
		TitleSmear = new SlamInImage();
		TitleText = new SlamInText();
		TitleIcon = new SlamInImage();
		RewardValue = new ScaleAndFadeInText();
		RewardIcon = new ScaleAndFadeInImage();

		// RewardIcon is marked unlocked up front; Image is only marked in Update once one of the
		// unlock flags is set.
		RewardIcon.IsUnlocked = true;

		DelayForNextItem = 1.5f;
		DelayCounterForNextItem = 0.0f;
	}


	public void Update()
	{
		// Nothing here clears IsUnlocked, so once either flag is true the icon stays unlocked.
		if(IsAlreadyUnlocked || IsNewlyUnlocked)
		{
			Image.IsUnlocked = true;
		}

		TitleSmear.Update();
		TitleIcon.Update();
		Image.Update();
		RewardIcon.Update();

		Image.Skip = Skip;
		TitleSmear.Skip = Skip;
		TitleText.Skip = Skip;
		TitleIcon.Skip = Skip;
		RewardValue.Skip = Skip;
		RewardIcon.Skip = Skip;

		// Zeroing both makes the counter check below pass immediately (0 >= 0), so a skipped,
		// newly unlocked slot raises FadeOutReward in this same call.
		if(Skip)
		{
			DelayForNextItem =0.0f;
			DelayCounterForNextItem = 0.0f;
		}

		// FadeOutReward is never lowered here, so FadeOutItem is called again on every frame from
		// then on.
		if(FadeOutReward)
		{
			TitleSmear.FadeOutItem(0.5f);
			TitleText.FadeOutItem(0.5f);
			TitleIcon.FadeOutItem(0.5f);
			RewardValue.FadeOutItem(0.5f);
			RewardIcon.FadeOutItem(0.5f);
		}

		if(FadeOutAchievementIcon)
		{
			Image.FadeOutItem(0.5f);
		}

		// Example: at 60 fps the counter passes the 1.5 s delay after about 90 frames, and the
		// next Update raises FadeOutReward, starting the banner fade.
		if(IsNewlyUnlocked)
		{
			if(DelayCounterForNextItem >= DelayForNextItem)
			{
				FadeOutReward = true;
			}
			else
			{
				DelayCounterForNextItem += Time.deltaTime;
			}
		}
	}
	/// <summary>
	/// Completion is judged by the title smear alone, with a fade-out value of 0 taken as gone;
	/// AchievementScreen uses this to move on to the next newly unlocked slot.
	/// </summary>
	public bool IsRewardCompletelyFadedOut()
	{
		if(TitleSmear.GetfadeOutValue() == 0.0f && FadeOutReward)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Also requires FadeOutAchievementIcon, so an icon that was never asked to fade reports false.
	/// </summary>
	public bool IsAchievementIconCompletelyFadedOut()
	{
		if(FadeOutAchievementIcon && Image.IsFadeOutCompletely() )
		{
			return true;
		}

		return false;
	}
	/// <summary>
	/// AchievementScreen polls this to decide when the grid has appeared and unlock banners may
	/// start.
	/// </summary>
	public bool IsCompletelyFadedIn()
	{
		return Image.HasFadeInCompletely();
	}
	/// <summary>
	/// All slots share one set of banner rects, so only a newly unlocked slot draws the banner; the
	/// grid icon is drawn for every slot, locked or not.
	/// </summary>
	public void Draw( Rect StatRect, Texture Stattexture, string StatsText, string StatsNumber, Rect RewardSmearRect, Rect RewardSmearTitleRect, Rect RewardValueRect, Rect RewardIconRect, Rect RewardCoinRect ,Texture SmearTexture, Texture coinTexture, GUIStyle style)
	{
		if(IsNewlyUnlocked)
		{
			TitleSmear.Draw(RewardSmearRect, SmearTexture);
			TitleText.Draw(RewardSmearTitleRect, style, StatsText);
			TitleIcon.Draw(RewardIconRect, Stattexture);
			RewardValue.Draw(RewardValueRect, StatsNumber, style);
			RewardIcon.Draw(RewardCoinRect, coinTexture);
		}

		
		Image.Draw(StatRect, Stattexture);
	}
}


/// <summary>
/// Drives the whole achievements panel. One index into ImageTexture, RewardTitle, RewardNumberText
/// and m_ListOfStats names the same achievement.
/// </summary>
[System.Serializable]
public class AchievementScreen
{
	/// <summary>
	/// One texture per slot; Draw reads indices 0 to 9, matching statsCount.
	/// </summary>
	public Texture[] ImageTexture = new Texture[10];
	
	/// <summary>
	/// Achievement indices, each expected in 0 to 9 because they index m_ListOfStats directly;
	/// newly unlocked entries are shown one at a time in list order.
	/// </summary>
	public List<int> ListOfitemsAlreadyUnlocked = new List<int>();
	public List<int> ListOfitemsNewlyUnlocked = new List<int>();

	private SlamInImage AchievementTitleSmear;
	private SlamInText AchievementTitleText;

	public GUIStyle AchievementTitleStyle;
	public GUIStyle AchievementSubTitleTitleStyle;

	private float SubTitleAlphaValue;
	private List<AchievementStats> m_ListOfStats;
	/// <summary>
	/// Fixes the number of slots at 10; the constructor fills m_ListOfStats to this size, and Draw
	/// indexes the texture, title and reward arrays with the same count.
	/// </summary>
	private int statsCount;

	public Rect AchievementTitleSmearRect;
	public Rect AchievementTitleTextRect;
	public Rect AchievementSubTitleTextRect;

	public bool skip;
	public bool fadeout;


	public Texture CoinTexture;
	public Texture BloodSmearTexture;
	public GUIStyle style;
	public GUIStyle ButtonGuiStyle;

	public Rect StatRect;
	public Rect RewardRect;
	public Rect RewardIconRect;
	public Rect RewardTitleRect;
	public Rect RewardValueRect;
	public Rect RewardCoinRect;

	public Rect ContinueButtonrect;

	/// <summary>
	/// Horizontal step between grid icons, in the same units as StatRect before screen conversion.
	/// </summary>
	float StatIconDifference;

	string[] RewardTitle;
	string[] RewardNumberText;

	/// <summary>
	/// Position in ListOfitemsNewlyUnlocked of the banner now showing; it advances only after that
	/// banner has fully faded out.
	/// </summary>
	int indexOfNewUnlock;
	/// <summary>
	/// False while the grid is fading in; set once any stat reports a complete fade-in, after which
	/// newly unlocked banners start.
	/// </summary>
	bool CanShowUnlocks;

	float continueButtonAlphaValue;

	/// <summary>
	/// Set by Draw once the subtitle has fully faded in; until then Update only sizes fonts and
	/// updates the title smear.
	/// </summary>
	bool CanShowAchievementStats;

	public AchievementScreen()
	{
		AchievementTitleSmear = new SlamInImage();
		AchievementTitleText = new SlamInText();

		SubTitleAlphaValue= 0f;
		m_ListOfStats = new List<AchievementStats>();
		statsCount = 10;

		StatIconDifference = 0.16f;


		for(int iterator = 0; iterator < statsCount; iterator++)
		{
			AchievementStats tempStat = new AchievementStats();
			m_ListOfStats.Add(tempStat);
		}

		RewardTitle = new string[]{
			"FIRST BLOOD",
			"BLOOD LUST",
			"BETWEEN THE EYES",
			"BOMBS AWAY",
			"ONE FOR ALL",
			"HIGH STRUNG",
			"HELL FIRE",
			"FALL OF THE TITAN",
			"ALL THE KING'S MEN",
			"GEARED UP"
		};

		RewardNumberText = new string[]{
			"+ 123",
			"+ 456",
			"+ 789",
			"+ 1011",
			"+ 1213",
			"+ 1415",
			"+ 1617",
			"+ 1819",
			"+ 2021",
			"+ 2223"
	};

		indexOfNewUnlock = 0;
		CanShowUnlocks = false;
		continueButtonAlphaValue = 0;

		CanShowAchievementStats = false;

	}

	public void Update()
	{

		// Font sizes follow screen width on every frame: a 1280-pixel-wide screen gives 32 for
		// rewards, 21 for the button, 51 for the title and 32 for the subtitle.
		float m_FontSize1 = Screen.width/40f; // For Rewards to be drawn
		style.fontSize = (int)m_FontSize1;

		float m_FontSize2 = Screen.width/60f; // For Continue Buttons
		ButtonGuiStyle.fontSize = (int)m_FontSize2;

		float m_FontSize3 = Screen.width/25f; // Title
		AchievementTitleStyle.fontSize = (int)m_FontSize3;

		float m_FontSize4 = Screen.width/40f; // Sub Title
		AchievementSubTitleTitleStyle.fontSize = (int)m_FontSize4;


		AchievementTitleSmear.Update();

		if(CanShowAchievementStats)
		{
			if(!CanShowUnlocks)
			{
				//This forces the stats to show up as fade in at first
				for(int outerIterator = 0; outerIterator < ListOfitemsAlreadyUnlocked.Count; outerIterator++)
				{
					// Marks each listed slot so its icon shows as unlocked while it fades in.
					m_ListOfStats[ListOfitemsAlreadyUnlocked[outerIterator]].IsAlreadyUnlocked = true;
				}

				// A single slot finishing its fade-in is enough to start the unlock banners.
				foreach (AchievementStats ach in m_ListOfStats) 
				{
					if(ach.IsCompletelyFadedIn())
					{
						CanShowUnlocks = true;
					}
				}
			}
			else
			{
				// Only the entry at indexOfNewUnlock is flagged. When its reward has faded out,
				// the index moves on and the next entry is flagged on the following frame.
				if(ListOfitemsNewlyUnlocked.Count > 0 && indexOfNewUnlock < ListOfitemsNewlyUnlocked.Count)
				{
					m_ListOfStats[ListOfitemsNewlyUnlocked[indexOfNewUnlock]].IsNewlyUnlocked = true;
					if(m_ListOfStats[ListOfitemsNewlyUnlocked[indexOfNewUnlock]].IsRewardCompletelyFadedOut())
					{
						indexOfNewUnlock = indexOfNewUnlock + 1;
					}
				}
			}

			for(int iterator = 0; iterator < statsCount; iterator++)
			{
				// Every slot gets the screen's fadeout and skip flags each frame, so pressing
				// Continue fades all icons together.
				m_ListOfStats[iterator].FadeOutAchievementIcon = fadeout;
				m_ListOfStats[iterator].Skip = skip;
				m_ListOfStats[iterator].Update();
			}

			if(fadeout)
			{
				AchievementTitleSmear.FadeOutItem(0.5f);
				AchievementTitleText.FadeOutItem(0.5f);
				// The title smear's fade-out reaching 0 marks the end of the screen; the game is
				// resumed before the scene change.
				if(IsScreenCompletelyFadedOut())
				{
					GameStateManager.GetInstance().ResumeGame();
					// The tutorial leads to CourtRoom 1, the CourtRoom and PalaceGrounds levels
					// step through 1 to 5 in order, PalaceGrounds 5 returns to MainMenu, and any
					// other scene goes to CourtRoom 1. The target is stored in
					// loadingControl.levelToLoadName before the loading scene is loaded.
					switch(Application.loadedLevelName)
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
						case "CourtRoom_Lvl05":
							loadingControl.levelToLoadName = "PalaceGrounds_Lvl01";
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
						default:
							loadingControl.levelToLoadName = "CourtRoom_Lvl01";
							Application.LoadLevel("loading");
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Judged by the title smear alone; Update calls this only while fadeout is set.
	/// </summary>
	public bool IsScreenCompletelyFadedOut()
	{
		if(AchievementTitleSmear.GetfadeOutValue() == 0.0f)
		{
			return true;
		}
		return false;
	}


	public void Draw()
	{
		AchievementTitleSmear.Draw(ScorecardScreen.ConvertRectToScreenSpace(AchievementTitleSmearRect),BloodSmearTexture);
		AchievementTitleText.Draw(ScorecardScreen.ConvertRectToScreenSpace(AchievementTitleTextRect), AchievementTitleStyle,"ACHIEVEMENTS UNLOCKED!");


		// The subtitle waits for the title slam-in, and its completed fade-in is what lets Update
		// start the stats.
		if(AchievementTitleText.isSlamInDone)
		{
			if(!fadeout)
			{
				if(ScorecardScreen.FadeIn(ref SubTitleAlphaValue,0.5f,false))
				{
					CanShowAchievementStats = true;
				}
			}
			else
			{
				ScorecardScreen.FadeOut(ref SubTitleAlphaValue,0.5f);
			}

			GUI.Label(ScorecardScreen.ConvertRectToScreenSpace(AchievementSubTitleTextRect), "Your legendary prowess knows no bounds" ,AchievementSubTitleTitleStyle);
			ScorecardScreen.ResetAlpha();
		}

		if(CanShowAchievementStats)
		{
			for(int iterator = 0; iterator < statsCount; iterator++)
			{
				Rect m_statRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);

				// Slots 0 to 5 form the first row at offsets 0 to 0.80 in steps of 0.16. Slots 6
				// to 9 use (iterator - 5), giving 0.16 to 0.64, one StatRect.height + 0.1 lower.
				// Slot 7, for example, lands at x + 0.32 on the second row.
				if(iterator < 6)
				{
					float test = StatIconDifference * iterator;
					m_statRect.x = StatRect.x + test;
					m_statRect.y = StatRect.y;
					m_statRect.width = StatRect.width;
					m_statRect.height =StatRect.height;
				}
				else
				{
					float test = StatIconDifference * (iterator - 5);
					m_statRect.x = StatRect.x + test;
					m_statRect.y = StatRect.y + (StatRect.height +0.1f);
					m_statRect.width = StatRect.width;
					m_statRect.height = StatRect.height;
				}

				// Every slot receives the same reward rects; only a newly unlocked slot draws its
				// banner there.
				m_ListOfStats[iterator].Draw(ScorecardScreen.ConvertRectToScreenSpace(m_statRect), ImageTexture[iterator], RewardTitle[iterator], RewardNumberText[iterator],ScorecardScreen.ConvertRectToScreenSpace(RewardRect), ScorecardScreen.ConvertRectToScreenSpace(RewardTitleRect), ScorecardScreen.ConvertRectToScreenSpace(RewardValueRect), ScorecardScreen.ConvertRectToScreenSpace(RewardIconRect), ScorecardScreen.ConvertRectToScreenSpace(RewardCoinRect), BloodSmearTexture,CoinTexture,  style);
			}

			if(!fadeout)
			{
				ScorecardScreen.FadeIn(ref continueButtonAlphaValue,0.5f, false);
			}
			else
			{
				ScorecardScreen.FadeOut(ref continueButtonAlphaValue,0.5f);
			}
			// Continue only raises fadeout; Update then fades everything and changes level once
			// the title smear is gone.
			if(GUI.Button(ScorecardScreen.ConvertRectToScreenSpace(ContinueButtonrect), "Continue", ButtonGuiStyle))
			{
				fadeout = true;
			}
			ScorecardScreen.ResetAlpha();
		}
	}

	static Dictionary<string, int> wv;
}
