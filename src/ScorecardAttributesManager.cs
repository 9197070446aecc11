/*
 * Animates the stats part of the end-of-level scorecard. Three stat rows are revealed one after
 * another, then a medal slams in beside each row, then a Level Rating label and an aggregate medal
 * appear. UpdateAttributeManager rates each row from the values passed in, the level's enemy count
 * and per-level time limits, and advances the child animations. DrawAttibuteManager sequences the
 * reveals with delay counters fed by Time.deltaTime. When the aggregate medal finishes, the
 * scene's best medal and best time are saved to PlayerPrefs and IsStatsCountingCompletelyDone is
 * set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;
using System;

public class ScorecardAttributesManager
{
	List<ScorecardAttributes> listOfattributes; 
	List<SlamInImage> listOfSlamInMedals; 
	
	Texture MedalSilver;
	Texture MedalGold;
	Texture MedalBronze;

	int NumberOfMedalsToDraw;

	/// <summary>
	/// Counts of rows and medals revealed so far; both start at 1 so element 0 shows first, and
	/// each stops at NumberOfMedalsToDraw.
	/// </summary>
	int indexToiterateStatsNumbers = 1;
	int indexToiterateMedals =1 ;

	/// <summary>
	/// Three timed gaps, in seconds: before the first medal, between medals, and before the
	/// aggregate medal; each counter counts up to its limit.
	/// </summary>
	float initialDelayForMedal;
	float initialDelayForMedalCounter;

	float DelayBetweenMedal;
	float DelayBetweenMedalCounter;

	float FinalAggregateMedalDelay;
	float FinalAggregateMedalDelayCounter;

	SlamInImage FinalMedal;
	float TransparencyFinalMedalLabel;
	float TransparencyFinalMedalImage;

	public bool IsStatsCountingCompletelyDone;
	public bool FadeOut;

	public bool Skip;

	int m_totalNumberOfAIWaves;
	int m_totalNumberOfEnemies;
	AISpawnSystem m_AiSpawner;	
	/// <summary>
	/// Per-level gold and silver time limits, indexed by ScorecardScreen.GetLoadedLevelIndex();
	/// must hold an entry for that index.
	/// </summary>
	public List<LevelRatingTimeValue> m_levelTimeValues;
	
	public ScorecardAttributesManager(Texture BronzeMedalTexture, Texture SilverMedalTexture, Texture GoldMedalTexture)
	{
		listOfattributes = new List<ScorecardAttributes>();
		listOfSlamInMedals = new List<SlamInImage>();
		m_levelTimeValues = new List<LevelRatingTimeValue>();

		// Rows 0 and 1 tick up while row 2 shows a plain number; each branch replaces the default
		// built before the if chain.
		for(int i = 0; i < 3; i++)
		{
			ScorecardAttributes m_TempAttribute= new ScorecardAttributes(false,ScorecardAttributes.StatType.NormalNumber);

			if(i == 0)
			{
				m_TempAttribute = new ScorecardAttributes(true,ScorecardAttributes.StatType.TickingTicker);
			}
			else if(i == 1)
			{
				m_TempAttribute = new ScorecardAttributes(false,ScorecardAttributes.StatType.TickingTicker);
			}
			else if(i == 2)
			{
				m_TempAttribute = new ScorecardAttributes(false,ScorecardAttributes.StatType.NormalNumber);
			}

			listOfattributes.Add(m_TempAttribute);

			SlamInImage m_TempSlamInMedal = new SlamInImage();
			listOfSlamInMedals.Add(m_TempSlamInMedal);
		}

		MedalSilver = SilverMedalTexture;
		MedalGold = GoldMedalTexture;
		MedalBronze = BronzeMedalTexture;

		NumberOfMedalsToDraw = 3;
		initialDelayForMedal = 3;
		initialDelayForMedalCounter = 0;

		DelayBetweenMedal = 2;
		DelayBetweenMedalCounter = 0;

		FinalAggregateMedalDelay = 3;
		FinalAggregateMedalDelayCounter = 0;

		FinalMedal = new SlamInImage();
		TransparencyFinalMedalLabel = 0.0f;

		m_totalNumberOfAIWaves = 0;
		m_totalNumberOfEnemies = 0;

		IsStatsCountingCompletelyDone = false;
		FadeOut = false;

	}

	/// <summary>
	/// AttributesArray holds one value per row, at most three since each value indexes
	/// listOfattributes; TimeTakenInSeconds rates row 2.
	/// </summary>
	public void UpdateAttributeManager(int[] AttributesArray, int TimeTakenInSeconds = 0)
	{

		// The spawner is looked up on the first call, so ratings are computed from the following
		// call on.
		if(m_AiSpawner != null)
		{
			m_totalNumberOfAIWaves = m_AiSpawner.m_AIWaves.Length;
			
			m_totalNumberOfEnemies = 0;
			foreach (var item in m_AiSpawner.m_AIWaves) 
			{
				m_totalNumberOfEnemies += item.m_NumberOfAI.Length;
			}

			// Row 0 is rated on its raw value: 90 or more gives gold (3), 51 to 89 silver (2), 50
			// or less bronze (1).
			if(AttributesArray[0] >= 90)
			{
				listOfattributes[0].medalRating = 3;
			}
			else if(AttributesArray[0] < 90 && AttributesArray[0] > 50)
			{
				listOfattributes[0].medalRating = 2;
			}
			else
			{
				listOfattributes[0].medalRating = 1;
			}

			// Row 1 is a count turned into a percentage of all enemies across the waves: 45 of 50
			// gives 90 and gold, while 30 of 50 gives 60 and silver.
			float temppercentage = (float)AttributesArray[1]/(float)m_totalNumberOfEnemies;
			temppercentage = temppercentage * 100f;
			if(temppercentage >= 90)
			{
				listOfattributes[1].medalRating = 3;
			}
			else if(temppercentage < 90 && temppercentage > 50)
			{
				listOfattributes[1].medalRating = 2;
			}
			else
			{
				listOfattributes[1].medalRating = 1;
			}

			// Row 2 compares time: at or under the gold limit gives 3, at or under the silver
			// limit gives 2, otherwise 1.
			int levelIndex = ScorecardScreen.GetLoadedLevelIndex();
			if(TimeTakenInSeconds <= m_levelTimeValues[levelIndex].TimeForGoldInSceconds)
			{
				listOfattributes[2].medalRating = 3;
			}
			else if(TimeTakenInSeconds > m_levelTimeValues[levelIndex].TimeForGoldInSceconds
					&& TimeTakenInSeconds <= m_levelTimeValues[levelIndex].TimeForSilverInSeconds)
			{
				listOfattributes[2].medalRating = 2;
			}
			else
			{
				listOfattributes[2].medalRating = 1;
			}


		}
		else
		{
			m_AiSpawner = GameObject.FindGameObjectWithTag("AISpawn").GetComponent<AISpawnSystem>();
		}	

		for(int iterator = 0; iterator < AttributesArray.Length; iterator++)
		{
			listOfattributes[iterator].FadeOut = FadeOut;
			listOfattributes[iterator].StatsUpdate(AttributesArray[iterator]);
			listOfSlamInMedals[iterator].Update();
			FinalMedal.Update();
			// Skip is copied only while true, so once raised the child animations keep it.
			if(Skip)
			{
				listOfattributes[iterator].Skip = Skip;
				FinalMedal.Skip = Skip;
				listOfSlamInMedals[iterator].Skip = Skip;
			}

			if(FadeOut)
			{
				FinalMedal.FadeOutItem(0.5f);
				listOfSlamInMedals[iterator].FadeOutItem(0.5f);
			}
		}

		// Putting each counter at its limit makes every delay check in DrawAttibuteManager pass on
		// the next draw.
		if(Skip)
		{
			initialDelayForMedalCounter = initialDelayForMedal;
			DelayBetweenMedalCounter = DelayBetweenMedal;
			FinalAggregateMedalDelayCounter = FinalAggregateMedalDelay;
		}
		
	}
	public void DrawAttibuteManager(Rect BaseRect, float DifferenceStats, float Difference, GUIStyle style, string[] StatsText, Rect FinalAverageRect, Rect LevelRatingLabelRect, string TimeValue)
	{
		// Only rows revealed so far are drawn, each DifferenceStats below the previous one.
		for(int StatIterator = 0; StatIterator < indexToiterateStatsNumbers; StatIterator++)
		{
			Rect m_statRect = new Rect(BaseRect.x, BaseRect.y + DifferenceStats * StatIterator,  BaseRect.width, BaseRect.height);
			listOfattributes[StatIterator].Draw(m_statRect,Difference, style, StatsText[StatIterator], TimeValue );
		}

		// Reveals the next row once the last shown one reports ShowNumber. Looping up to three
		// times lets several rows open in one call, and the Count check caps the index at 3.
		for(int counterIterate = 0; counterIterate < NumberOfMedalsToDraw; counterIterate++)
		{
			if(listOfattributes[(indexToiterateStatsNumbers -1)].ShowNumber && indexToiterateStatsNumbers < listOfattributes.Count) 
			{
				indexToiterateStatsNumbers = indexToiterateStatsNumbers + 1;
			}
		}

		// Medals start only after all three rows are out, the last has finished showing, and the
		// initial 3-second delay has passed.
		if(
			listOfattributes[(indexToiterateStatsNumbers - 1) ].ShowingDone && indexToiterateStatsNumbers == NumberOfMedalsToDraw)
		{

			if(initialDelayForMedalCounter >= initialDelayForMedal)
			{
				for(int counterIterate = 0; counterIterate < NumberOfMedalsToDraw; counterIterate++)
				{

					// A medal opens only after the previous one has slammed in and 2 seconds have
					// passed; the counter resets to 0 on each opening.
					if(listOfSlamInMedals[indexToiterateMedals-1].isSlamInDone && indexToiterateMedals < NumberOfMedalsToDraw)
					{
						if(DelayBetweenMedalCounter >= DelayBetweenMedal)
						{
							indexToiterateMedals = indexToiterateMedals + 1;
							DelayBetweenMedalCounter = 0;
						}
					}
				}

				if(DelayBetweenMedalCounter < DelayBetweenMedal)
				{
					DelayBetweenMedalCounter+= Time.deltaTime;
				}

				for(int iterator = 0; iterator < indexToiterateMedals; iterator++)
				{
					// Medals are square, with a side of 0.15625 of screen width (200 px on a
					// 1280-wide screen). They are lifted by a quarter side plus 2.5% of screen
					// height and placed 1.5 × Difference right of BaseRect.x.
					float medalWidthHeight = 0.15625f;
					medalWidthHeight = medalWidthHeight * Screen.width;
					
					float differenceFix = 0.0250f * Screen.height;

					Rect MedalRect = new Rect(BaseRect.x + (Difference + (Difference/2.0f)),  (BaseRect.y - medalWidthHeight/4.0f)+ DifferenceStats*iterator - differenceFix,  medalWidthHeight,  medalWidthHeight);

					// A rating outside 1 to 3 draws no medal.
					if(listOfattributes[iterator].medalRating == 1)
					{
						listOfSlamInMedals[iterator].Draw(MedalRect, MedalBronze);
					}
					else if(listOfattributes[iterator].medalRating ==2)
					{
						listOfSlamInMedals[iterator].Draw(MedalRect, MedalSilver);
					}
					else if(listOfattributes[iterator].medalRating ==3)
					{
						listOfSlamInMedals[iterator].Draw(MedalRect, MedalGold);
					}
				}
			}
			else
			{
				initialDelayForMedalCounter+=Time.deltaTime;
			}
		}

		// Runs once the medal count reaches 3 and the third row has finished showing.
		if(listOfattributes[(indexToiterateMedals - 1) ].ShowingDone && indexToiterateMedals == NumberOfMedalsToDraw)
		{
			if(!FadeOut)
			{
				ScorecardScreen.FadeIn(ref TransparencyFinalMedalLabel,0.5f,Skip);
			}
			else
			{
				ScorecardScreen.FadeOut(ref TransparencyFinalMedalLabel,0.5f);
			}

			GUI.Label(LevelRatingLabelRect,"Level Rating",style);
			ScorecardScreen.ResetAlpha();
			
			if(FinalAggregateMedalDelayCounter >= FinalAggregateMedalDelay)
			{
				int aggrMedal = 0;
				foreach (ScorecardAttributes attribute in listOfattributes)
				{
					aggrMedal+= attribute.medalRating;
				}

				// Integer division rounds the average down: ratings 3, 2 and 2 sum to 7, and 7 / 3
				// gives 2, a silver final medal.
				aggrMedal= aggrMedal/listOfattributes.Count;
				switch(aggrMedal)
				{
					case 1:
						FinalMedal.Draw(FinalAverageRect, MedalBronze);
						break;
					case 2:
						FinalMedal.Draw(FinalAverageRect, MedalSilver);
						break;
					case 3:
						FinalMedal.Draw(FinalAverageRect, MedalGold);
						break;
				}

				// Setting IsStatsCountingCompletelyDone at the end makes the saving below run
				// once.
				if(FinalMedal.isSlamInDone && !IsStatsCountingCompletelyDone)
				{
					// Saves the medal only if it beats the stored one; GetInt returns 0 for a
					// missing key, so the first result is stored.
					if(PlayerPrefs.GetInt(Application.loadedLevelName+"MedalRating") < aggrMedal)
					{
						PlayerPrefs.SetInt(Application.loadedLevelName +"MedalRating",aggrMedal);
					}

					// TimeValue is read as minutes:seconds, so 2:05 gives 125 seconds. Without a
					// stored time, 1000 seconds serves as the bar, and any faster time is saved as
					// the new best.
					string[] timeSplit = TimeValue.Split(new char[]{':'});
					int minutes = Int32.Parse(timeSplit[0]);
					int secs = Int32.Parse(timeSplit[1]);
					int seconds = (minutes * 60) + secs;
					int savedSeconds = 1000;
					if(PlayerPrefs.HasKey(Application.loadedLevelName +"Time"))
					{
						savedSeconds = PlayerPrefs.GetInt(Application.loadedLevelName +"Time");
					}

					if(savedSeconds > seconds)
					{
						PlayerPrefs.SetInt(Application.loadedLevelName +"Time" , seconds);
					}

					IsStatsCountingCompletelyDone = true;
				}
			}
			else
			{
				FinalAggregateMedalDelayCounter += Time.deltaTime;
			}
		}

	}
}
