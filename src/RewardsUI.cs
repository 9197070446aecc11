/*
 * Screen that lists reward tasks from the RewardSystem singleton, shows progress from the scene's
 * StatTracker, and lets the player claim finished rewards and use Facebook login, share and invite
 * buttons. Each time the screen is enabled it finds its item template and container, refreshes the
 * Facebook buttons and rebuilds the whole list from the template. While building, each reward's
 * current stat count is reported back to RewardSystem before that reward's sub-task status is
 * read. Clicks from claim, Facebook and back buttons arrive through OnClick, and a claim rebuilds
 * the list again.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;

public class RewardsUI : UIScreen 
{            
	private GameObject itemPrefab;
	private Transform itemsParent;
	private Button backButton;
	private StatTracker statTracker; 

	public override void Awake ()
    {
		base.Awake ();
		statTracker = GameObject.Find ("StatTracker").GetComponent<StatTracker> (); 
    }
    
    void Start() 
    {
		backButton = GlobalHelper.FindChildGameObject( transform, "Back" ).GetComponent<Button>();
         // Escape is routed through OnClick as if the Back button were pressed, which returns to
         // the menu.
         onEscape += OnEscape;       
    }

    void OnEnable()
    {
        // The template is found once and deactivated so it never shows itself; each clone is
        // activated on its own later.
        if (itemPrefab == null)
        {
            itemPrefab = GlobalHelper.FindChildGameObject(transform, "ItemTemplate");
            itemPrefab.SetActive(false);
           
        }

          if ( itemsParent == null ) 
        {
			itemsParent = GlobalHelper.FindChildGameObject( transform, "ItemsParent" ).transform;			
        }
        EnableFBButtons();
		InitRewardsList();
         
    }

    void OnEscape()
    {		
         OnClick(backButton);
    }

	void InitRewardsList()
	{ 
        if ( !RewardSystem.Instance || !RewardSystem.Instance.IsInitialized )
        {
            Debug.LogError( "Rewards System not initialized" );
            return;
        }
        RewardSystem.Instance.RefreshContents();
        // Child 0 is kept and every later child, left from a previous build, is removed. Destroy
        // takes effect at the end of the frame, so childCount does not shrink while this loop
        // runs.
        if ( itemsParent.transform.childCount > 1 )
        {
            for( int i = 1; i < itemsParent.transform.childCount; ++i )
                Destroy( itemsParent.transform.GetChild( i ).gameObject );
        }

        for(int i = 0; i < RewardSystem.Instance.GetRewardsList.Count; i++)
        {            
            GameObject go = (GameObject)GameObject.Instantiate(itemPrefab);

			// disable all child
			for(int j = 0; j < go.transform.childCount; j++)
			{
				go.transform.GetChild(j).gameObject.SetActive(false); 
			} 

            // Only the base set of parts is turned back on; ClaimBtn and Completed stay hidden
            // unless the status checks below enable them.
            GlobalHelper.FindChildGameObject(go.transform, "Title").SetActive(true);	

			GlobalHelper.FindChildGameObject(go.transform, "SubTaskDesc").SetActive(true);	

			GlobalHelper.FindChildGameObject(go.transform, "RewardsTxt").SetActive(true);	

			GlobalHelper.FindChildGameObject(go.transform, "Reward").SetActive(true);	

			GlobalHelper.FindChildGameObject(go.transform, "RewardImg").SetActive(true);	

			GlobalHelper.FindChildGameObject(go.transform, "StatusBar").SetActive(true);
						
			// The ID text is read back by OnClick to know which reward a claim button belongs to.
			GlobalHelper.FindChildGameObject(go.transform, "ID").GetComponent<Text>().text = RewardSystem.Instance.GetRewardsList[i].rewardID.ToString();

			GlobalHelper.FindChildGameObject(go.transform, "Title").GetComponent<Text>().text = RewardSystem.Instance.GetRewardsList[i].title; 
			
			// Only the current sub-task of each reward is shown; this index selects its
			// description, payout and target.
			int index = RewardSystem.Instance.GetRewardsList[i].currentSubTaskIndex;
			
			GlobalHelper.FindChildGameObject(go.transform, "SubTaskDesc").GetComponent<Text>().text = RewardSystem.Instance.GetRewardsList[i].subTasks[index].TargetDesc;

			GlobalHelper.FindChildGameObject(go.transform, "Reward").GetComponent<Text>().text = RewardSystem.Instance.GetRewardsList[i].subTasks[index].Reward_OnComplete.ToString();
			            
			int currentCount = GetCurrentCount(RewardSystem.Instance.GetRewardsList[i].rewardType);
			// The live count is passed to RewardSystem before the sub-task status is read in the
			// branches below.
			RewardSystem.Instance.ReportActionCompleted(RewardSystem.Instance.GetRewardsList[i].rewardType,currentCount);

			// Example: 30 kills against a target of 100 give a slider value of 0.3 and the text
			// 30/100.
			GlobalHelper.FindChildGameObject(go.transform, "StatusBar").GetComponent<Slider>().value =(float) currentCount 
				/ (float)RewardSystem.Instance.GetRewardsList[i].subTasks[index].Target;
            
			GlobalHelper.FindChildGameObject(go.transform, "TaskStatus").GetComponent<Text>().text = currentCount.ToString()  + "/" + RewardSystem.Instance.GetRewardsList[i].subTasks[index].Target;

            go.name = "Item_" + i;
            go.SetActive(true);
            // Passing false keeps the template's local layout values instead of preserving its
            // world position under the new parent.
            go.transform.SetParent( itemsParent, false );

            // A collected sub-task that is also the last one marks the whole reward as finished:
            // progress and payout are hidden and Completed is shown. A collected earlier sub-task
            // keeps the normal progress view.
            if ( RewardSystem.Instance.GetRewardsList[i].subTasks[index].status_Completion == RewardSystem.RewardCompletionStatus.RewardCollected )
            {                
                if ( index + 1 == RewardSystem.Instance.GetRewardsList[i].subTasks.Count ) 
	            {
					GlobalHelper.FindChildGameObject(go.transform, "StatusBar").SetActive(false);	

					GlobalHelper.FindChildGameObject(go.transform, "RewardsTxt").SetActive(false);

					GlobalHelper.FindChildGameObject(go.transform, "Reward").SetActive(false);

					GlobalHelper.FindChildGameObject(go.transform, "RewardImg").SetActive(false);

					GlobalHelper.FindChildGameObject(go.transform, "Completed").SetActive(true);
            	}
            }
            else if ( RewardSystem.Instance.GetRewardsList[i].subTasks[index].status_Completion == RewardSystem.RewardCompletionStatus.CompletedAndUnclaimed )
            {  
				GlobalHelper.FindChildGameObject(go.transform, "StatusBar").SetActive(false);	
				GlobalHelper.FindChildGameObject(go.transform, "ClaimBtn").SetActive(true); 
				
                // Each rebuild creates fresh clones, so one listener is added per new button; the
                // lambda passes the button so OnClick can find its ID.
                Button b = GlobalHelper.FindChildGameObject( go.transform, "ClaimBtn" ).GetComponent<Button>();
                GlobalHelper.FindChildGameObject( go.transform, "ClaimBtn" ).GetComponent<Button>().onClick.AddListener( () => { OnClick( b ); } );        
            }
            else
			{
				GlobalHelper.FindChildGameObject(go.transform, "ClaimBtn").SetActive(false); 
			}            
        }

	}
   
	/// <summary>
	/// Maps a reward type to the matching StatTracker counter; types without a case, or a null
	/// tracker, give 0.
	/// </summary>
	int GetCurrentCount(GameConsts.Enums.RewardType type)
	{
		int currentCount = 0; 
		if ( statTracker != null )
		{
			switch(type)
			{
			case GameConsts.Enums.RewardType.ArcherKillCount:  
				currentCount = statTracker.GetArcherKillCount();  
				break;
			
			case GameConsts.Enums.RewardType.ArmoredArcherKillCount:   
				currentCount = statTracker.GetArmoredArcherKillCount();
				break;

			case GameConsts.Enums.RewardType.SpearmenKillCount: 
				currentCount = statTracker.GetSpearmenKillCount();
				break;

			case GameConsts.Enums.RewardType.BomberKillCount: 
				currentCount = statTracker.GetBomberKillCount();   
				break;

			case GameConsts.Enums.RewardType.AxemenKillCount:   
				currentCount = statTracker.GetAxemenKillCount();
				break;

			case GameConsts.Enums.RewardType.ArmoredAxemenKillCount:    
				currentCount = statTracker.GetArmoredAxemenKillCount();
				break;

			case GameConsts.Enums.RewardType.HeadShots:	
				currentCount = statTracker.GetHeadshotsCount();  
				break;

			default: break;
			}
		} 
		return currentCount;
	}
	void UpdateStats(int index)
	{
	}
        
    /// <summary>
    /// Rebuilds the list the same way OnEnable does, without repeating the template and container
    /// lookups.
    /// </summary>
    public void UpdateItemsAfterClaim()
    {
        InitRewardsList();
    }

    public override void OnClick( Button button )
    {
        base.OnClick( button );
        switch ( button.name )
        {
            case "ClaimBtn":
                // The ID is looked up under the button's parent, so ClaimBtn must sit in the same
                // item as the ID text that InitRewardsList filled.
                int id =  System.Convert.ToInt32(GlobalHelper.FindChildGameObject( button.transform.parent, "ID" ).GetComponent<Text>().text);
                RewardSystem.Instance.ClaimBtnCallback(id);
				// Rebuilding right away shows the reward's state after the claim.
				InitRewardsList();
                break;
            case "FBLogin":
                // The login callback re-runs EnableFBButtons so the buttons swap once login
                // finishes.
                MeldeLia.PrivadorFb.GetInstance().CallFBLogin( b => EnableFBButtons() );
				break;    
				
			case "FBShare":
                StartCoroutine(MeldeLia.PrivadorFb.GetInstance().FBShare(null, null, null, null));
				break;    
				
			case "FBInvite":
                 StartCoroutine(MeldeLia.PrivadorFb.GetInstance().FBInvite());
				break;    
				
			case "Back":
				UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.MenuUI,true);
				break;    
        }
    }

    /// <summary>
    /// Login shows only while logged out, share and invite only while logged in; a missing
    /// PrivadorFb instance counts as logged out.
    /// </summary>
    public void EnableFBButtons()
    {
        bool bIsLoggedIn = false;
        if (MeldeLia.PrivadorFb.GetInstance() && MeldeLia.PrivadorFb.GetInstance().IsLoggedIn())
        {
            bIsLoggedIn = true;
        }

        GlobalHelper.FindChildGameObject(transform, "FBLogin").SetActive(!bIsLoggedIn);
        GlobalHelper.FindChildGameObject(transform, "FBShare").SetActive(bIsLoggedIn);
        GlobalHelper.FindChildGameObject(transform, "FBInvite").SetActive(bIsLoggedIn);
    }
}
