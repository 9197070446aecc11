/*
 * Screen that moves the main camera far away to (20000, 20000, 20000) whenever it is enabled, and
 * returns to the menu on escape.
 */
using UnityEngine;
using Privador;
using Privador.UI;
using UnityEngine.UI;

public class InAppUI : UIScreen {

	public override void Awake() 
	{
		base.Awake ();
	}
	
	void Start () 
	{
		onEscape += OnEscape;
	}

	void OnEnable()
	{
		Camera.main.transform.position = new Vector3 (20000, 20000, 20000);
	}

	void OnEscape()
	{
		UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.MenuUI, true);
	}
}
