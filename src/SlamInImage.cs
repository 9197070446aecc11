/*
 * Shrinks an image from its on-screen rect to half its width about the same centre, and can fade
 * it out afterwards. The first Draw call records the start rect, the targets and the final rect.
 * Update then moves the size each frame, and Draw renders the image and advances any fade-out
 * started by FadeOutItem.
 */
using UnityEngine;

[System.Serializable]
public class SlamInImage
{
	 private float targetWidth;
	 private float targetHeight;
	
	 private float prevWidth;
	 private float prevHeight;
	
	 private float TotalChangeInXOffset;
	 private float TotalChangeInYOffset;
   
	 private Rect CurretImageRect;
	 private Rect FinalRect;
	 private float aspectRatio;
	 private bool InitMedalNecessaryVars;
	
	public bool isSlamInDone;
	public bool isFadeOutDone;
	public bool Skip;
	public float speed;
	
	private bool FadeOut;
	private float FadeOutSpeed;
	private float FadeOutValue;
	
		public SlamInImage()
		{
			
			
			InitMedalNecessaryVars=false;
			
			isSlamInDone=false;
			isFadeOutDone=false;
			
			FadeOut=false;
			FadeOutSpeed=0.0f;
			FadeOutValue=1.0f;
			
			Skip=false;
			
			// At 1800 units per second, a 400-wide image reaches its 200-wide target in about a
			// ninth of a second.
			speed=1800.0f;
		}
		public void FadeOutItem(float FadeSpeed)
		{
			FadeOut=true;
			FadeOutSpeed=FadeSpeed;
		}
		
		public float GetfadeOutValue()
		{
			return FadeOutValue;
		}
		
		public void Update()
		{
			
			if(InitMedalNecessaryVars)
			{
			
			if(!Skip)
			{
				CurretImageRect.width=Mathf.MoveTowards(CurretImageRect.width,targetWidth,Time.deltaTime*speed);
				CurretImageRect.height=aspectRatio*CurretImageRect.width;
				
				if(prevWidth!=CurretImageRect.width)
				{
					// Moving x and y by half of each shrink keeps the centre fixed: a 400x200 rect
					// stepping to 380x190 moves right 10 and down 5.
					CurretImageRect.x+=((prevWidth-CurretImageRect.width)/2.0f);
				}
				if(prevHeight!=CurretImageRect.height)
				{
					CurretImageRect.y+=((prevHeight-CurretImageRect.height)/2.0f);
				}
				
				
				prevWidth=CurretImageRect.width;
				prevHeight=CurretImageRect.height;
				
				if(CurretImageRect.width==targetWidth && CurretImageRect.height==targetHeight)
				{
					isSlamInDone=true;
					
				}
				
			}else{
				CurretImageRect=FinalRect;
				isSlamInDone=true;
			}
			}
		}
		
		public void Draw(Rect ScreenRect,Texture Image)
		{
			
			if(!InitMedalNecessaryVars)
			{
				 aspectRatio=ScreenRect.height/ScreenRect.width;
				 
				 targetWidth=ScreenRect.width/2.0f;
				 targetHeight=aspectRatio*targetWidth;
				
				 TotalChangeInXOffset=(ScreenRect.width-targetWidth)/2.0f;
				 TotalChangeInYOffset=(ScreenRect.height-targetHeight)/2.0f;
				
				 CurretImageRect=ScreenRect;
				 
				FinalRect=new Rect(CurretImageRect.x+TotalChangeInXOffset,CurretImageRect.y+TotalChangeInYOffset,targetWidth,targetHeight);
				
				prevWidth=CurretImageRect.width;
				prevHeight=CurretImageRect.height;
				
				InitMedalNecessaryVars=true;
			}
			
			if(FadeOut)
				{
					// isFadeOutDone latches true once ScorecardScreen.FadeOut reports completion,
					// and nothing in this class clears it.
					if(ScorecardScreen.FadeOut(ref FadeOutValue,FadeOutSpeed))
					{
						isFadeOutDone=true;
					}
				}
			
			GUI.DrawTexture(CurretImageRect,Image);
			ScorecardScreen.ResetAlpha();
			
		}
}
