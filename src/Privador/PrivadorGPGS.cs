/*
 * Wraps Google Play Games sign-in, achievements, leaderboards and quests in one component that
 * persists across scenes and is reached through the static Instance. Start activates the platform
 * and authenticates if no user is signed in. The authentication callback runs any screen request
 * queued in actionToPerform, then asks MenuUI to refresh its buttons, as SignOut also does.
 * Achievement and score calls come in pairs: a public void entry starts a coroutine overload that
 * reports only while the local user is authenticated. The player's email is cached in userMailid
 * once IsEmailRetrived reads it.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Quests;

namespace Privador
{
    public class PrivadorGPGS : MonoBehaviour
    {
        /// <summary>
        /// Screen request remembered while sign-in is in progress; the authentication callback in
        /// Activate opens the matching screen on success and then resets it to None.
        /// </summary>
        public enum ActionToPerform
        {
            None,
            ShowLeaderboards,
            ShowAchievements
        }

        /// <summary>
        /// Set true after a successful sign-in and false by SignOut; isLoggedIn does not read it
        /// and asks the platform directly instead.
        /// </summary>
        public bool m_isActivated = false;
        public ActionToPerform actionToPerform = ActionToPerform.None;

        private static PrivadorGPGS _instance = null;
        /// <summary>
        /// Cache for the player's email, filled by IsEmailRetrived and returned by GetUserEmail
        /// once set; it stays null until a read yields a value.
        /// </summary>
        private string userMailid;

        private static Action<QuestAcceptStatus, IQuest> questAcceptCallback;
        private static Action<QuestClaimMilestoneStatus, IQuest, IQuestMilestone> milestoneClaimCallback;

        /// <summary>
        /// Keeps the first instance alive across scene loads; any later copy removes itself, so
        /// Instance keeps pointing at the first one.
        /// </summary>
        void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(this);
                return;
            }
            Destroy(this);

        }

        public static PrivadorGPGS Instance { get { return _instance; } }

        void Start()
        {
            if (!isLoggedIn())
            {
                Activate();
            }
        }

        public void Activate()
        {
            PlayGamesPlatform.Activate();
            // On failure the pending action is left in place, so a later successful sign-in still
            // opens that screen. In both cases MenuUI, when present, re-checks its buttons.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    if (actionToPerform == ActionToPerform.ShowAchievements)
                        Social.ShowAchievementsUI();
                    else if (actionToPerform == ActionToPerform.ShowLeaderboards)
                        Social.ShowLeaderboardUI();

                    Debug.Log("You've successfully logged in");
                    m_isActivated = true;
                    actionToPerform = ActionToPerform.None;
                }
                else
                {
                    Debug.Log("Login failed for some reason");
                }


                if (MenuUI.Instance != null)
                    MenuUI.Instance.CheckGPGSButtons();
            });
        }

        /// <summary>
        /// Clears m_isActivated and refreshes MenuUI but leaves actionToPerform unchanged.
        /// </summary>
        public void SignOut()
        {
            PlayGamesPlatform.Instance.SignOut();
            m_isActivated = false;
            if (MenuUI.Instance != null)
                MenuUI.Instance.CheckGPGSButtons();
        }

        public bool isLoggedIn()
        {
            return Social.Active.localUser.authenticated;
        }

        public string GetUserDisplayName()
        {
            return Social.Active.localUser.userName;
        }

        public string GetUserId()
        {
            string userMailid = PlayGamesPlatform.Instance.GetUserId();
            return userMailid;
        }

        /// <summary>
        /// Does all its work before its single yield: it opens achievements at once when signed in,
        /// or else starts sign-in and queues the screen so the Activate callback opens it after
        /// success.
        /// </summary>
        public IEnumerator ShowAchievements()
        {
            if (Social.Active.localUser.authenticated)
            {
                Social.ShowAchievementsUI();
            }
            else
            {
                Activate();
                actionToPerform = ActionToPerform.ShowAchievements;
            }

            yield return null;
        }

        /// <summary>
        /// Returns null while signed out, the cached address once IsEmailRetrived has stored one,
        /// and otherwise asks the platform without caching the result.
        /// </summary>
        public string GetUserEmail()
        {

            if (!Social.Active.localUser.authenticated)
            {
                return null;
            }
            else if (userMailid != null)
            {
                return userMailid;
            }
            else
            {
                return PlayGamesPlatform.Instance.GetUserEmail();
            }

        }

        /// <summary>
        /// Returns true once an email is known. When signed in, it reads Email from the Play Games
        /// local user and stores it, so later calls and GetUserEmail skip the lookup. A null read
        /// returns false and is tried again on the next call.
        /// </summary>
        public bool IsEmailRetrived()
        {
            if (userMailid != null)
                return true;
            if (Social.Active.localUser.authenticated)
            {
                userMailid = ((PlayGamesLocalUser)Social.localUser).Email;
                Debug.Log("EMAIL : " + userMailid);
                if (userMailid != null)
                    return true;
                return false;
            }
            else return false;

        }

        public  void UnlockAchievement(string name , string achievementsId)
        {
            Debug.Log("UnlockAchievement - " + name);
            // The literal 0 selects the coroutine overload, whose second parameter is an int.
            StartCoroutine(UnlockAchievement(achievementsId, 0));
        }

        public IEnumerator UnlockAchievement(string achievementsId , int unlocked)
        {
            if (Social.Active.localUser.authenticated)
            {
                // A progress of 100.0 reports the achievement as fully unlocked; the outcome
                // arrives later in the callback, after the coroutine has already yielded.
                Social.ReportProgress(achievementsId, 100.0 , (bool success) =>
               {
                    if (success)
                    {
                        Debug.LogError("unlock achievement posted " + achievementsId);
                    }
                    else
                    {
                        Debug.LogError("Login failed for some reason");
                    }

                });
            }
            else
            {
                Debug.LogError("Unlock Achievement - User not authenticated:");
            }
            yield return null;
        }

        public void IncrementAchievement(string name, string achievementsId, int value)
        {
            Debug.Log("IncrementAchievement - " + name);
            // value is the number of steps added to an incremental achievement.
            StartCoroutine(IncrementAchievement(achievementsId ,value));
        }

        public IEnumerator IncrementAchievement(string achievementsId , int value )
        {
            if (Social.Active.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.IncrementAchievement(achievementsId, value, (bool success) =>
                {
                    if (success)
                    {
                        Debug.LogError("increment achievement posted");
                    }
                    else
                    {
                        Debug.LogError("Login failed for some reason");
                    }

                });
            }
            else
            {
                Debug.LogError("Increment Achievement - User not authenticated: " + achievementsId);
            }
            yield return null;
        }

        public void ViewQuests()
        {
            // The quest screen reports what the player chose. Acceptance and milestone claiming
            // are checked separately and forwarded to AcceptQuest or ClaimMilestone; other results
            // are ignored.
            PlayGamesPlatform.Instance.Quests.ShowAllQuestsUI((questUiResult, quest, milestone) =>
            {
                if (questUiResult == QuestUiResult.UserRequestsQuestAcceptance)
                {
                    AcceptQuest(quest);
                }

                if (questUiResult == QuestUiResult.UserRequestsMilestoneClaiming)
                {
                    ClaimMilestone(milestone);
                }
            });
        }

        private void AcceptQuest(IQuest toAccept)
        {
            PlayGamesPlatform.Instance.Quests.Accept(toAccept, (status, quest) =>
            {
                if (status == QuestAcceptStatus.Success)
                {
                    // Quest accepted successfully
                }
            });
        }

        private void ClaimMilestone(IQuestMilestone toClaim)
        {

            PlayGamesPlatform.Instance.Quests.ClaimMilestone(toClaim, (status, quest, milestone) =>
            {
                if (status == QuestClaimMilestoneStatus.Success)
                {
                }
            });
        }

        /// <summary>
        /// Same flow as ShowAchievements, queuing ShowLeaderboards when sign-in is needed first.
        /// </summary>
        public IEnumerator ShowLeaderBoards()
        {
            Debug.Log("called leaderboard");
            if (Social.Active.localUser.authenticated)
            {
                Social.ShowLeaderboardUI();
            }
            else
            {
                Activate();
                actionToPerform = ActionToPerform.ShowLeaderboards;
            }
            yield return null;

        }

        public void PostToLeaderBoards(string name, string leaderboardId, long Score)
        {
            StartCoroutine(PostToLeaderBoards(leaderboardId, Score));
        }

        /// <summary>
        /// Scores are sent only while signed in; when signed out, nothing is sent or queued, and
        /// only a successful report is logged.
        /// </summary>
        public IEnumerator PostToLeaderBoards(string leaderboardId, long Score)
        {
            if (Social.Active.localUser.authenticated)
            {
                Social.ReportScore(Score, leaderboardId, (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("posted");
                    }

                });
            }
            yield return null;
        }

    }
}
