/*
 * A medal that shrinks from twice its final scale toward that scale, by 8 * Time.deltaTime per
 * AnimateMedal call; with scale 1, it starts at 2. The rect is captured only on the first call,
 * while the stored width is zero. IsAnimOver turns true one call after the scale arrives.
 */
using UnityEngine;

public class Medal
{
	private Texture m_texture;
	private float MedalFinalScaleValue;
	private float MedalInitScale;
	private float MedalCurrentScale;
	private Rect MedalRect;

	public bool IsAnimOver;

	public Medal(Texture MedalTexture, float MedalScale)
	{
		m_texture = MedalTexture;
		MedalFinalScaleValue = MedalScale;
		MedalInitScale = MedalFinalScaleValue * 2;
		MedalCurrentScale = MedalInitScale;
		IsAnimOver = false;
		MedalRect = new Rect(0, 0, 0, 0);
	}

	public void AnimateMedal(Rect MedalRectangle)
	{
		if(MedalRect.width == 0)
		{
			MedalRect = MedalRectangle;
		}

		if(MedalCurrentScale == MedalFinalScaleValue)
		{
			IsAnimOver = true;
		}

		MedalCurrentScale = Mathf.MoveTowards(MedalCurrentScale, MedalFinalScaleValue, Time.deltaTime * 8);
		
		if(MedalCurrentScale != MedalFinalScaleValue)
		{
			// These offsets accumulate every call until the final scale is reached, moving the
			// medal by the current scale each time.
			MedalRect.x += MedalCurrentScale;
			MedalRect.y += MedalCurrentScale;
		}	
		Rect rect = MedalRect;
		rect.width = rect.width * MedalCurrentScale;
		rect.height = rect.height * MedalCurrentScale;
		GUI.DrawTexture(rect, m_texture, ScaleMode.ScaleToFit);
	}
}
