/*
 * Runs three TickingNumber fields one after another. Once startUpdate has accumulated DelayTIme of
 * deltaTime, each update advances the current field toward its score with 0.5 until it reports
 * done, then moves on. Drawing stacks all three by heightOffset in normalized units.
 */
using UnityEngine;
using System.Collections.Generic;

public class TickingManager
{
	private List<TickingNumber> TickingFields;
	private int Index;
	private float DelayTimer;
	private float DelayTIme = 1.0f;

	public TickingManager(Texture MedalTexture)
	{
		Index = 0;
		TickingFields = new List<TickingNumber>();

		for(int i = 0 ; i < 3; i++)
		{
			TickingNumber num = new TickingNumber();
			TickingFields.Add(num);
		}
	}

	public void TickerManagerUpdate(int[] scoreCardFields, bool startUpdate)
	{
		if(startUpdate)
		{
			if(DelayTimer >= DelayTIme)
			{
				if(Index < TickingFields.Count)
				{
					if(TickingFields[Index].IsTickingDone == false)
					{
						// scoreCardFields must hold at least three entries, one per field.
						TickingFields[Index].UpdateTickingNumber(scoreCardFields[Index],0.5f);
					}
					else
					{
						// Moving to the next field uses up one update call without ticking.
						Index++;
					}			
				}
			}
			else
			{
				DelayTimer+= Time.deltaTime;
			}
		}
	}

	public void TickerManagerDraw(Rect StartRect, GUIStyle[] guiArray, float heightOffset)
	{
		for(int i = 0 ; i < 3 ; i++)
		{
			Rect rect = new Rect(StartRect.x, StartRect.y + (heightOffset * i), StartRect.width, StartRect.height);
			TickingFields[i].DrawTickingNumber(VictoryScreen.ConvertRectToScreenSpace(rect), guiArray[i]);
		}
	}
}
