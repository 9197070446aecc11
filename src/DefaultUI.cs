/*
 * A screen that sets its id to NONE on Start and otherwise defers to UIScreen.
 */
using UnityEngine;
using Privador.UI;

public class DefaultUI : UIScreen 
{
	public DefaultUI()
	{
	}
	void Start () 
	{
		this.screenID = UIEnums.UIScreenID.NONE;
	}
	
	public override void Update () 
	{
		base.Update ();
	}
}
