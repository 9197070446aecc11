/*
 * Draws a label that starts at double its style's font size and shrinks back to the original size,
 * optionally fading out. The first Draw adopts the passed GUIStyle and doubles its fontSize in
 * place, so the caller's style object is the one being animated.
 */
using UnityEngine;

public class SlamInText
{

	private GUIStyle m_style=null;
	
	private float TargetFontSize;
	
	public bool isSlamInDone;
	public bool IsFadeOutDone;
	public bool Skip;
	private bool FadeOut=false;
	private float FadeOutSpeed=0.0f;
	private float FadeOutValue=1.0f;
	
	public SlamInText()
	{
		m_style=null;
		isSlamInDone=false;
		IsFadeOutDone=false;
		FadeOut=false;
		FadeOutSpeed=0;
		FadeOutValue=1;
		Skip=false;
	}
	public void FadeOutItem(float FadeSpeed)
	{
		FadeOut=true;
		FadeOutSpeed=FadeSpeed;
	}
	public void Draw(Rect ScreenRect,GUIStyle style,string StatsText)
	{

		if( m_style == null )
		{
			// TargetFontSize keeps the size from before doubling: a style at 20 is drawn from 40
			// and shrinks back toward 20.
			TargetFontSize = style.fontSize;
			m_style = style;
			m_style.fontSize *= 2;
		}
		
		if(!Skip)
		{				
			float temp = m_style.fontSize;
			temp = Mathf.MoveTowards ( temp,TargetFontSize,Time.deltaTime*0.5f );

			m_style.fontSize = (int)temp;
			
			if(m_style.fontSize==TargetFontSize)
			{
				isSlamInDone=true;
			}
			
		}else{
			
			m_style.fontSize=(int)TargetFontSize;
			isSlamInDone=true;
		}
		
		if(FadeOut)
		{
			if(ScorecardScreen.FadeOut(ref FadeOutValue,FadeOutSpeed))
			{
				IsFadeOutDone=true;
			}
		}
		GUI.Label(ScreenRect,StatsText, m_style);
		ScorecardScreen.ResetAlpha();
		
	}
}
