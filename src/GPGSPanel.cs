/*
 * Panel whose buttons are routed by name: two of them start PrivadorGPGS coroutines for
 * achievements and leaderboards, while Back and the escape hook return to the menu.
 */
using UnityEngine;
using Privador;
using Privador.UI;
using UnityEngine.UI;

public class GPGSPanel : UIScreen
{
	Button backButton;
	
	public override void Awake() 
	{
		base.Awake ();
	}
	
	void Start () 
	{
		backButton = GlobalHelper.FindChildGameObject(this.transform, "Back").GetComponent<Button>();

		onEscape += OnEscape;
	}

	void OnEscape()
	{
		OnClick(backButton);
	}

	public override void Update () 
	{
		base.Update ();
	}
	
	public override void OnClick (Button b)
	{
		base.OnClick (b);

		switch (b.name) 
		{
		case "GPGS_Achievements":
			{
				// Runs as a coroutine on this component, so Unity stops it if this object is
				// deactivated before it finishes.
				StartCoroutine(PrivadorGPGS.Instance.ShowAchievements());
				break;
			}
		case "GPGS_Leaderboards":
			{
				StartCoroutine(PrivadorGPGS.Instance.ShowLeaderBoards());
				break;
			}
		case "Back":
			{
				UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.MenuUI, true);
				break;
			}
		}
	}
}
