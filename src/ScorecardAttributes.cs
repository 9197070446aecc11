/*
 * Drives one scorecard row. The title label fades in first, and once it is fully in, the value
 * beside it appears, either as a TickingNumber that counts up or as a plain text label that fades
 * in. ShowingDone turns true when the ticker finishes or the plain value has fully faded in.
 * StatsUpdate must be called each frame alongside Draw to advance the ticker, and FadeOut and Skip
 * apply to both the labels and the ticker.
 */
using UnityEngine;

[System.Serializable]
public class LevelRatingTimeValue
{
	public int TimeForGoldInSceconds;
	public int TimeForSilverInSeconds;
}


public class ScorecardAttributes
{
	public enum StatType
	{
		TickingTicker,
		NormalNumber,
	}

	public bool ShowTitle; 
	public bool ShowNumber;
	public bool ShowingDone;

	private float StatsTextAlphavalue;
	private float TimeTextAlphavalue;
	public int medalRating;
	
	private TickingNumber number=null;
	
	public bool FadeOut;
	public bool Skip;


	private StatType TypeOfStat;
	
	public ScorecardAttributes(bool IsPercentageStat,StatType typeOfStat)
	{
	
		ShowTitle=true;
		ShowNumber=false;
		ShowingDone=false;
		FadeOut=false;
		
		StatsTextAlphavalue=0.0f;
		medalRating=0;
		TimeTextAlphavalue=0.0f;
		
		TypeOfStat=typeOfStat;
		
		// Only ticking rows own a TickingNumber, and every later use of number is guarded by the
		// same type check.
		if(TypeOfStat!=StatType.NormalNumber)
		{
		number= new TickingNumber();
		number.IsPercentageTicking=IsPercentageStat;
		}
	}
	
	public void StatsUpdate(int StatsNumberValue)
	{
		if(ShowNumber && TypeOfStat!=StatType.NormalNumber)
		{
			
		if(FadeOut)
		{
			number.FadeOutItem(0.5f);
		}else{
			
			number.FadeInItem(0.5f);
		}
			number.UpdateTickingNumber(StatsNumberValue,2.0f);
		}
		
		
		if(Skip && TypeOfStat!=StatType.NormalNumber)
		{
			number.Skip=true;
		}
		
	}
	//BaseRect only for Text as Tic pos is calculated from text
	public void Draw(Rect BaseRect,float Difference,GUIStyle style,string StatsText,string TimeValue="")
	{
		if(ShowTitle)
		{
			Rect temp=BaseRect;
			
			if(!FadeOut)
			{
			if(ScorecardScreen.FadeIn(ref StatsTextAlphavalue,0.5f,Skip))
			{
				ShowNumber=true;
			}}else{
				ScorecardScreen.FadeOut(ref StatsTextAlphavalue,0.5f);
			}
			
			GUI.Label(BaseRect,StatsText,style);
			ScorecardScreen.ResetAlpha();
			
			if(ShowNumber)
			{
			Rect NumberRect=BaseRect;
			// The value is drawn Difference units to the right of the title.
			NumberRect.x+=Difference;
				if(TypeOfStat!=StatType.NormalNumber)
				{
					number.DrawTickingNumber(NumberRect,style);
					if(number.IsTickingDone)
					{
						ShowingDone=true;
					}
				}else{
					
					if(!FadeOut)
					{
						if(ScorecardScreen.FadeIn(ref TimeTextAlphavalue,0.5f,Skip))
						{
							ShowingDone=true;
						}
					}else{
						ScorecardScreen.FadeOut(ref TimeTextAlphavalue,0.5f);
					}
					GUI.Label(NumberRect,TimeValue,style);
					ScorecardScreen.ResetAlpha();
				}
			}
			
			
		}
		
	}
	
	
	
}
