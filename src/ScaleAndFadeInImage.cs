/*
 * Grows an image from its on-screen rect to twice its width about a fixed centre while fading it
 * in to full opacity, or to 0.2 if it is locked. Draw must run first: its first call captures the
 * rect and the targets, and every call does the fade and the drawing, while Update advances the
 * size. Skip jumps straight to the final rect and target opacity. FadeOutItem switches Draw from
 * fading in to fading out.
 */
using UnityEngine;

public class ScaleAndFadeInImage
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
	public bool Skip;
	public bool IsUnlocked;
	public float speed;
	
	private bool FadeOut;
	private float FadeOutSpeed;
	private float FadeOutValue;
	
	private float FadeInValue;
	private float OpacityLimit;

	private bool IsFadeInCompletely;
	
		public ScaleAndFadeInImage()
		{
			
			
			InitMedalNecessaryVars=false;
			
			isSlamInDone=false;
			IsUnlocked=false;
			
			FadeOut=false;
			FadeOutSpeed=0.0f;
			FadeOutValue=1.0f;
			
			FadeInValue=0.0f;
			
			Skip=false;
			
			IsFadeInCompletely=false;
			
			speed=120.0f;
			
		}
		public void FadeOutItem(float FadeSpeed)
		{
			FadeOut=true;
			FadeOutSpeed=FadeSpeed;
		}
		
		public bool IsFadeOutCompletely()
		{
			if(FadeOut && FadeOutValue==0.0f)
			{
				return true;
			}
			
			return false;
		}
		
		public bool HasFadeInCompletely()
		{
			if(IsFadeInCompletely)
			{
				return true;
			}
			
			return false;
		}
		
		public void Update()
		{
			
			// Update does nothing until the first Draw has set the targets.
			if(InitMedalNecessaryVars)
			{
			
			if(!Skip)
			{
				// Width moves at speed units per second and height follows the aspect ratio.
				// Shifting x and y back by half of each change keeps the centre fixed: with a
				// 100x50 rect, a 10-unit width step moves x left by 5 and y up by 2.5.
				CurretImageRect.width=Mathf.MoveTowards(CurretImageRect.width,targetWidth,Time.deltaTime*speed);
				CurretImageRect.height=aspectRatio*CurretImageRect.width;
				if(prevWidth!=CurretImageRect.width)
				{
					CurretImageRect.x-=((CurretImageRect.width-prevWidth)/2.0f);
				}
				if(prevHeight!=CurretImageRect.height)
				{
					CurretImageRect.y-=((CurretImageRect.height-prevHeight)/2.0f);
				}
				
				
				prevWidth=CurretImageRect.width;
				prevHeight=CurretImageRect.height;
				
				// Both equalities hold once width lands on targetWidth, since height uses the same
				// product that set targetHeight.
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
				 
				 targetWidth=ScreenRect.width*2.0f;
				 targetHeight=aspectRatio*targetWidth;
				
				 TotalChangeInXOffset=(targetWidth-ScreenRect.width)/2.0f;
				 TotalChangeInYOffset=(targetHeight-ScreenRect.height)/2.0f;
				
				 CurretImageRect=ScreenRect;
				 
				FinalRect=new Rect(CurretImageRect.x-TotalChangeInXOffset,CurretImageRect.y-TotalChangeInYOffset,targetWidth,targetHeight);
				
				prevWidth=CurretImageRect.width;
				prevHeight=CurretImageRect.height;
				
				
				InitMedalNecessaryVars=true;
			}
			
			if(IsUnlocked)
			{
				OpacityLimit=1.0f;
			}else{
				OpacityLimit=0.2f;
			}

			if(FadeOut)
			{
				ScorecardScreen.FadeOut(ref FadeOutValue,FadeOutSpeed);
			}else{
				IsFadeInCompletely=FadeIn(ref FadeInValue,Skip,OpacityLimit);
			}
			GUI.DrawTexture(CurretImageRect,Image,ScaleMode.ScaleToFit);
			ScorecardScreen.ResetAlpha();
		}
		private bool FadeIn(ref float ControllerVar,bool SkipFade,float opacityLimit)
		{
			
				Color CurrentColor=GUI.color;
				// Alpha climbs 0.5 per second whatever the limit, so full opacity takes two
				// seconds and the 0.2 limit takes 0.4 seconds.
				ControllerVar=Mathf.MoveTowards(ControllerVar,opacityLimit,Time.deltaTime*0.5f);
				
				CurrentColor.a=ControllerVar;
				
	
					if(SkipFade)
					{
						CurrentColor.a=opacityLimit;
					}
				
				GUI.color=CurrentColor;
			
				if(CurrentColor.a==opacityLimit)
				{
					return true;
				}
				return false;
			
		}
}
