// Stand-in for Google Play Games' quests API. No quests are published here, so the quest screen is closed by
// the player without a choice; accepting and claiming answer success on the next frame.
using System;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Quests
{
	public interface IQuest { }
	public interface IQuestMilestone { }
	public enum QuestUiResult { UserRequestsQuestAcceptance, UserRequestsMilestoneClaiming, UserCanceled }
	public enum QuestAcceptStatus { Success }
	public enum QuestClaimMilestoneStatus { Success }

	public class QuestsClient
	{
		public void ShowAllQuestsUI(Action<QuestUiResult, IQuest, IQuestMilestone> callback)
		{
			Debug.Log("Play Games: quests UI shown");
			Engine.NextFrame(() => callback(QuestUiResult.UserCanceled, null, null));
		}
		public void Accept(IQuest quest, Action<QuestAcceptStatus, IQuest> callback)
		{
			Engine.NextFrame(() => callback(QuestAcceptStatus.Success, quest));
		}
		public void ClaimMilestone(IQuestMilestone milestone, Action<QuestClaimMilestoneStatus, IQuest, IQuestMilestone> callback)
		{
			Engine.NextFrame(() => callback(QuestClaimMilestoneStatus.Success, null, milestone));
		}
	}
}
