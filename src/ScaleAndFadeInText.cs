/*
 * Grows a label's font size toward double its starting size and fades the label in or out while
 * drawing it each frame. The first Draw call adopts the passed GUIStyle and changes that object's
 * fontSize in place, so later calls keep using that same style whatever is passed.
 */
using UnityEngine;

public class ScaleAndFadeInText
{
	public bool isSlamInDone;
	public bool Skip;
	
	private bool FadeOut;
	private float FadeOutSpeed;
	private float FadeOutValue;
	private float OpacityLimit;
	
	private GUIStyle m_style=null;
	
	private float TargetFontSize;
	private float CurrentFontSize;
	
	public ScaleAndFadeInText()
	{
		
		isSlamInDone=false;
		
		
		FadeOut=false;
		FadeOutSpeed=0.0f;
		FadeOutValue=1.0f;
		
		
		Skip=false;
		
		
	}
	public void FadeOutItem(float FadeSpeed)
	{
		FadeOut=true;
		FadeOutSpeed=FadeSpeed;
	}
	
	public void Draw(Rect ScreenRect,string text,GUIStyle style)
	{
		
		if( m_style == null )
		{
			TargetFontSize = style.fontSize*2.0f;
			CurrentFontSize = style.fontSize;
			m_style = style;
		}
		
		if(!Skip)
		{				
			// Step is half a point per second; the size is kept as a float so small per-frame
			// steps add up before the int cast.
			CurrentFontSize = Mathf.MoveTowards ( CurrentFontSize,TargetFontSize,Time.deltaTime*0.5f );

			m_style.fontSize = (int)CurrentFontSize;
			
			if(m_style.fontSize==(int)TargetFontSize)
			{
				isSlamInDone=true;
			}
			
		}else{
			
			m_style.fontSize=(int)TargetFontSize;
			isSlamInDone=true;
		}
		
		if(FadeOut)
		{
			ScorecardScreen.FadeOut(ref FadeOutValue,FadeOutSpeed);
		}else{
			// Fade-in reuses FadeOutValue, which starts at 1, with FadeOutSpeed, which stays 0
			// unless FadeOutItem was called.
			ScorecardScreen.FadeIn(ref FadeOutValue,FadeOutSpeed,Skip);
		}
		GUI.Label(ScreenRect,text, m_style);
		ScorecardScreen.ResetAlpha();
	}
}
