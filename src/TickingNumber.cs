/*
 * Counts a displayed integer up from zero to a target over a set time and draws it, with an
 * optional percent sign, fading in or out. UpdateTickingNumber advances the value each frame and
 * DrawTickingNumber renders the truncated value. Skip jumps straight to the target.
 */
using UnityEngine;

public class TickingNumber
{
	
	private float FinalNumberValue;
	private float CurrentNumberValue;
	
	private const float InitialNumberValue=0.0f;
	
	public bool IsTickingDone;
	public bool IsPercentageTicking;
	public bool Skip;

	
	private bool FadeIn;
	private float FadeSpeed;
	private float AlphaValue;
	
	
	public TickingNumber()
	{
		
		CurrentNumberValue=InitialNumberValue;
		IsTickingDone=false;
		IsPercentageTicking=false;
		
		FinalNumberValue=-1.0f;
		
		FadeIn=false;
		AlphaValue=0.0f;
		FadeSpeed=0.0f;
	}
	
	public void FadeOutItem(float FadeOutSpeed)
	{
		FadeIn = false;
		FadeSpeed=FadeOutSpeed;
	}
	
	public void FadeInItem(float FadeOutSpeed)
	{
		FadeIn = true;
		FadeSpeed=FadeOutSpeed;
	}
	
	public void UpdateTickingNumber(int NumberValue,float TickingTime)
	{
	
		if(!Skip)
		{
			FinalNumberValue=NumberValue;
			
			// The rate comes from the target, so a count from zero takes TickingTime seconds:
			// reaching 50 in 2 seconds moves 25 per second.
			float ChangeRate=FinalNumberValue/TickingTime;
	
			if(CurrentNumberValue==FinalNumberValue)
			{
				IsTickingDone=true;
			}else{
					
				  CurrentNumberValue=Mathf.MoveTowards(CurrentNumberValue,FinalNumberValue,Time.deltaTime*ChangeRate);
			}
			
		}else{
			
			CurrentNumberValue=NumberValue;
			IsTickingDone=true;
		}
	
	}
	
	public void DrawTickingNumber(Rect Rectangle,GUIStyle customGuiStyle)
	{
		// The value is truncated, so 49.9 shows as 49 until it lands on 50.
		int DummyNumberValue=(int)CurrentNumberValue;
		string NumberString=DummyNumberValue.ToString();
		if(IsPercentageTicking)
		{
			NumberString=NumberString+"%";
		}
		if(FadeIn)
		{
			ScorecardScreen.FadeIn(ref AlphaValue,FadeSpeed,Skip);
		}else{
			
			ScorecardScreen.FadeOut(ref AlphaValue,FadeSpeed);
		}
		
		GUI.Label(Rectangle,NumberString,customGuiStyle);
		ScorecardScreen.ResetAlpha();
		
	}
	
	
}
