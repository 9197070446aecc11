/*
 * Loads a list of reward definitions from JSON and tracks each player's progress through them,
 * persisting that progress in PlayerPrefs. On Awake a coroutine fetches the remote JSON and
 * reconciles it with a copy in persistentDataPath, falling back to a bundled Resources asset when
 * neither yields text. LoadRewardsData parses the chosen text into RewardItemTemplate objects,
 * then AssignSavedRewardStatus overlays the saved per-subtask statuses and only then sets
 * IsInitialized. After that, gameplay reports actions through ReportActionCompleted, the UI claims
 * rewards through ClaimBtnCallback, and SaveDataToPlayerPrefs writes the statuses back as a
 * comma-separated string.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using static GameConsts.Enums;

public class RewardSystem : SingleTon<RewardSystem>
{
    /// <summary>
    /// Fetched first by GetRewards; a non-empty response is written to or compared with the
    /// persisted copy.
    /// </summary>
    public const string rewardsDataURL = "https://rewards.example/PlatformerRewards.json";

    /// <summary>
    /// Stays null until LoadRewardsData runs, so GetRewardsList returns null before IsInitialized
    /// is true.
    /// </summary>
    List<RewardItemTemplate> rewardsList;

    public List<RewardItemTemplate> GetRewardsList { get { return rewardsList; } private set { ; } }

    /// <summary>
    /// Not reset during loading; it grows for each saved or newly completed CompletedAndUnclaimed
    /// subtask and shrinks on each successful claim.
    /// </summary>
    int unClaimCount;
    public int GetUnClaimCount { get { return unClaimCount; } private set { ; } }

    string _filePath;
    JSONNode _rewardsData;
    /// <summary>
    /// PlayerPrefs key holding entries like "3_2_1,7_0", meaning reward ID 3 has subtask statuses 2
    /// and 1, and reward ID 7 has one subtask with status 0.
    /// </summary>
    string _prefString = "RewarrdsStatus";

    /// <summary>
    /// Becomes true only at the end of LoadRewardsData, after saved statuses have been applied.
    /// </summary>
    public bool IsInitialized { get; private set; }

    void Awake()
    {
        StartCoroutine("GetRewards");
        CheckForAppQuitting = false;
        DoNotDestroyOnLoad = true;
    }

    IEnumerator GetRewards()
    {
        WWW www = new WWW(rewardsDataURL);
        bool canFetchServerData = true;
        string rewardDataText = string.Empty;

        yield return www;
        // Any of these conditions marks the remote data as unusable, so later branches rely on the
        // local file or the bundled default.
        if (www.isDone == false || string.IsNullOrEmpty(www.error) == false || string.IsNullOrEmpty(www.text) == true)
        {
            Debug.Log("[REWARD SYSTEM] - Could not load any remote data for rewards, trying streaming assets path");
            canFetchServerData = false;
        }

        string localURL = Application.persistentDataPath + "/JSONData/RewardsData.json";

        // With no persisted file, remote text is saved if available; otherwise rewardDataText
        // stays empty, which makes LoadRewardsData use the Resources asset.
        if (!File.Exists(localURL))
        {
            if (!canFetchServerData)
            {
                Debug.Log("[REWARD SYSTEM] - There is no file in streaming assets folder and there is no data fetched from Server, Hence going with Default list in Resources....");
                LoadRewardsData(rewardDataText);
                yield break;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(localURL));
            File.WriteAllText(localURL, www.text);
            rewardDataText = www.text;
            RefreshFileSystem();
        }
        else
        {
            // The persisted file is read back through WWW with a file URL, so the coroutine yields
            // until that read finishes.
            WWW localData = new WWW("file:///" + localURL);
            yield return localData;
            if (localData.isDone == false || string.IsNullOrEmpty(localData.error) == false || string.IsNullOrEmpty(localData.text) == true)
            {
                Debug.Log("[REWARD SYSTEM] - Could not load data from streaming assets folder, hence display default Rewards.");
                LoadRewardsData(rewardDataText);
                yield break;
            }

            // Remote text replaces the local file only when it was fetched successfully and
            // differs byte for byte; if the fetch failed, the local text is used.
            if (!string.Equals(www.text, localData.text, StringComparison.Ordinal) && canFetchServerData == true)
            {
                Debug.Log("[REWARD SYSTEM] - Server data and Local data is not same, hence deleting local and creating new");
                File.Delete(localURL);
                RefreshFileSystem();
                File.WriteAllText(localURL, www.text);
                RefreshFileSystem();
                rewardDataText = www.text;
            }
            else
            {
                Debug.Log("[REWARD SYSTEM] - Everything went well OR server data cannot be fetched and local data available, so proceeding with local data");
                rewardDataText = localData.text;
            }
        }

        LoadRewardsData(rewardDataText);
    }

    /// <summary>
    /// Accepts empty or null text and then parses the bundled Resources asset, so every path
    /// through GetRewards ends up with some data.
    /// </summary>
    void LoadRewardsData(string dataText)
    {
        if (string.IsNullOrEmpty(dataText))
        {
            var textJSON = Resources.Load("JSONData/RewardsData") as TextAsset;
            dataText = textJSON.text;
        }

        #region DataParsing
        rewardsList = new List<RewardItemTemplate>();
        // The root is indexed positionally, so it is expected to be a JSON array of reward
        // objects.
        _rewardsData = JSON.Parse(dataText);
        for (int i = 0; i < _rewardsData.Count; i++)
        {
            RewardItemTemplate rewardTemplate = new RewardItemTemplate();
            JSONNode node = _rewardsData[i];
            rewardTemplate.rewardID = node["ID"].AsInt;
            rewardTemplate.SetRewardType(node["RewardType"]);
            rewardTemplate.title = node["Title"];

            rewardTemplate.subTasks = new List<RewardSubTask>();

            // Subtask fields are read as Target_1 through Target_N, where N is Total_Targets; a
            // value of 0 or a missing count produces no subtasks.
            int subTasksCount = node["Total_Targets"].AsInt;
            for (int j = 1; j <= subTasksCount; j++)
            {
                RewardSubTask subTask = new RewardSubTask();
                string jsonNodeName;
                string errorList = string.Empty;

                jsonNodeName = "Target_" + j;
                if (!string.IsNullOrEmpty(node[jsonNodeName]))
                {
                    subTask.Target = node[jsonNodeName].AsInt;
                }
                else
                {
                    errorList = jsonNodeName;
                }

                jsonNodeName = "Target_" + j + "_Desc";
                if (!string.IsNullOrEmpty(node[jsonNodeName]))
                {
                    subTask.TargetDesc = node[jsonNodeName];
                }
                else
                {
                    errorList += ", " + jsonNodeName;
                }

                jsonNodeName = "Target_" + j + "_Reward";
                if (!string.IsNullOrEmpty(node[jsonNodeName]))
                {
                    subTask.Reward_OnComplete = node[jsonNodeName].AsInt;
                }
                else
                {
                    errorList += ", " + jsonNodeName;
                }

                jsonNodeName = "Target_" + j + "_XP";
                if (!string.IsNullOrEmpty(node[jsonNodeName]))
                {
                    subTask.XP_OnComplete = node[jsonNodeName].AsInt;
                }
                else
                {
                    errorList += ", " + jsonNodeName;
                }

                // errorList is non-empty whenever any of the four fields is missing, for example
                // "Target_2" alone or ", Target_2_XP", so that subtask is dropped while the reward
                // itself is still added.
                if (errorList.Length > 1)
                {
                    Debug.LogError("[REWARD SYSTEM] - Empty nodes found : " + errorList);
                    continue;
                }
                else
                {
                    rewardTemplate.subTasks.Add(subTask);
                }
            }

            rewardsList.Add(rewardTemplate);
        }
        #endregion

        AssignSavedRewardStatus();
        IsInitialized = true;
    }

    /// <summary>
    /// Saved entries are matched to rewards by position in the list, not by ID; the ID prefix in
    /// each entry is never compared.
    /// </summary>
    void AssignSavedRewardStatus()
    {
        string loadedString = LoadSavedPrefs();

        // On first run LoadSavedPrefs has already stored an all-zero string, so there is one entry
        // per reward unless the reward list has since grown.
        string[] RewardsData = loadedString.Split(',');
        List<string> rewardItems = new List<string>();

        for (int i = 0; i < RewardsData.Length; i++)
        {
            rewardItems.Add(RewardsData[i]);
        }

        for (int i = 0; i < rewardsList.Count; i++)
        {
            // A reward with no saved entry gets "ID_0", which the padding step below extends to
            // one zero per subtask.
            if (i >= rewardItems.Count)
            {
                //Means in File system, no reward found for this item ... add it manually
                string str = rewardsList[i].rewardID.ToString();
                for (uint j = 0; j < 1; j++)
                {
                    str += "_" + 0;
                }
                rewardItems.Add(str);
            }

            var subTaskStatusData = rewardItems[i].Split('_');
            // A short entry is padded with zeros, for example "3_2" for three subtasks becomes
            // "3_2_0_0"; an entry with extra fields is left alone and its surplus statuses are
            // ignored.
            if (subTaskStatusData.Length - 1 != rewardsList[i].subTasks.Count)
            {
                string helper = string.Empty;
                for (int j = subTaskStatusData.Length - 1; j < rewardsList[i].subTasks.Count; j++)
                {
                    helper += "_" + 0;
                }
                rewardItems[i] = rewardItems[i] + helper;
                subTaskStatusData = rewardItems[i].Split('_');
            }

            // Counts collected subtasks, capped at the last index, for example statuses 2,2,0 give
            // index 2, and 2,2,2 give 3, which is clamped to 2.
            int maxCompleted_SubtaskIndex = 0;
            for (int j = 0; j < rewardsList[i].subTasks.Count; j++)
            {
                // Each field must be numeric, otherwise Convert.ToInt32 throws; the number maps
                // directly onto RewardCompletionStatus.
                rewardsList[i].subTasks[j].status_Completion = (RewardCompletionStatus)System.Convert.ToInt32(subTaskStatusData[j + 1]);
                if (rewardsList[i].subTasks[j].status_Completion == RewardCompletionStatus.CompletedAndUnclaimed)
                {
                    unClaimCount++;
                }
                else if (rewardsList[i].subTasks[j].status_Completion == RewardCompletionStatus.RewardCollected)
                {
                    maxCompleted_SubtaskIndex++;
                    if (maxCompleted_SubtaskIndex >= rewardsList[i].subTasks.Count)
                    {
                        maxCompleted_SubtaskIndex = rewardsList[i].subTasks.Count - 1;
                    }
                }
            }
            rewardsList[i].currentSubTaskIndex = maxCompleted_SubtaskIndex;
            SetCurrentProgress(rewardsList[i].rewardType);
        }

        // Writes the reconciled data back so that padding and newly added rewards are persisted in
        // the current format.
        SaveDataToPlayerPrefs();
    }

    void SetCurrentProgress(RewardType type)
    {
    }

    /// <summary>
    /// Call this method whenever a trigger like RewardType.SpellChains has been used
    /// </summary>
    /// <param name="type"></param>
    public void ReportActionCompleted(RewardType type, int count = 1)
    {
        int index = -1;
        // The loop does not break, so if several rewards share a type, the last one in the list is
        // chosen.
        for (int i = 0; i < rewardsList.Count; i++)
        {
            if (rewardsList[i].rewardType == type)
            {
                index = i;
            }
        }

        if (index == -1)
        {
            Debug.LogError("[REWARD SYSTEM] - Sent RewardType is not found. If intentional, can ignore this");
            return;
        }

        CheckRewardCompletion(type, count, index);
    }

    /// <summary>
    /// count is compared with each NotCompleted subtask's Target as given, with no running total,
    /// and every subtask it meets is marked at once; for example count 10 against targets 5, 10, 20
    /// completes the first two.
    /// </summary>
    void CheckRewardCompletion(RewardType type, int count, int index)
    {
        for (int subTaskIndex = 0; subTaskIndex < rewardsList[index].subTasks.Count; subTaskIndex++)
        {
            if (rewardsList[index].subTasks[subTaskIndex].status_Completion == RewardCompletionStatus.NotCompleted &&
                count >= rewardsList[index].subTasks[subTaskIndex].Target)
            {
                rewardsList[index].subTasks[subTaskIndex].status_Completion = RewardCompletionStatus.CompletedAndUnclaimed;
                unClaimCount++;
            }
        }
    }

    /// <summary>
    /// Same rule as the overload above, applied to each listed reward index in turn; the indexes
    /// must be valid positions in rewardsList.
    /// </summary>
    void CheckRewardCompletion(int[] indexes, RewardType type, int count)
    {
        for (int a = 0; a < indexes.Length; a++)
        {
            var workIndex = indexes[a];
            for (int subTaskIndex = 0; subTaskIndex < rewardsList[workIndex].subTasks.Count; subTaskIndex++)
            {
                if (rewardsList[workIndex].subTasks[subTaskIndex].status_Completion == RewardCompletionStatus.NotCompleted &&
                    count >= rewardsList[workIndex].subTasks[subTaskIndex].Target)
                {
                    rewardsList[workIndex].subTasks[subTaskIndex].status_Completion = RewardCompletionStatus.CompletedAndUnclaimed;
                    unClaimCount++;
                }
            }
        }
    }

    /// <summary>
    /// When the key is absent, an all-zero string is created and stored first, for example
    /// "1_0_0,5_0" for reward 1 with two subtasks and reward 5 with one; the method then reads back
    /// from PlayerPrefs in both cases.
    /// </summary>
    string LoadSavedPrefs()
    {
        string loadedFileString = string.Empty;
        if (PlayerPrefs.HasKey(_prefString) == false)
        {
            loadedFileString = string.Empty;
            for (int i = 0; i < rewardsList.Count; i++)
            {
                string str = rewardsList[i].rewardID.ToString();
                for (int j = 0; j < rewardsList[i].subTasks.Count; j++)
                {
                    string s = "_" + 0;
                    str += s;
                }
                loadedFileString += str + ",";
            }
            loadedFileString = loadedFileString.TrimEnd(',');
            PlayerPrefs.SetString(_prefString, loadedFileString);
        }
        loadedFileString = PlayerPrefs.GetString(_prefString);
        return loadedFileString;
    }

    /// <summary>
    /// Rebuilds the whole string from memory in the same ID_status format that
    /// AssignSavedRewardStatus parses; completions from CheckRewardCompletion persist only when
    /// this method runs.
    /// </summary>
    void SaveDataToPlayerPrefs()
    {
        string str = string.Empty;
        for (int i = 0; i < rewardsList.Count; i++)
        {
            string s = rewardsList[i].rewardID.ToString();
            for (int j = 0; j < rewardsList[i].subTasks.Count; j++)
            {
                // The enum's numeric value is stored, so renumbering RewardCompletionStatus would
                // change the meaning of saved data.
                var tempText = "_" + (uint)rewardsList[i].subTasks[j].status_Completion;
                s += tempText;
            }
            str += s + ",";
        }
        str = str.TrimEnd(',');
        PlayerPrefs.SetString(_prefString, str);
    }

    /// <summary>
    /// Public entry point for persisting progress that was changed by ReportActionCompleted.
    /// </summary>
    public void RefreshContents()
    {
        for (int i = 0; i < rewardsList.Count; i++)
        {
            SetCurrentProgress(rewardsList[i].rewardType);
        }
        SaveDataToPlayerPrefs();
    }

    /// <summary>
    /// Only the reward's current subtask can be claimed, and only when it is CompletedAndUnclaimed;
    /// other subtasks that are completed wait until the index reaches them.
    /// </summary>
    public void ClaimBtnCallback(int ID)
    {
        for (int i = 0; i < rewardsList.Count; i++)
        {
            if (rewardsList[i].rewardID == ID)
            {
                int index = rewardsList[i].currentSubTaskIndex;
                if (rewardsList[i].subTasks[index].status_Completion != RewardCompletionStatus.CompletedAndUnclaimed)
                {
                    continue;
                }

                // Coins are added to the shared "TotalCoins" PlayerPrefs integer, which starts
                // from 0 if the key is absent.
                int totalCoins = PlayerPrefs.GetInt("TotalCoins");
                totalCoins += rewardsList[i].subTasks[index].Reward_OnComplete;
                PlayerPrefs.SetInt("TotalCoins", totalCoins);

                rewardsList[i].subTasks[index].status_Completion = RewardCompletionStatus.RewardCollected;

                // The index advances only if another subtask follows, for example with three
                // subtasks it stops at 2, and that last subtask stays RewardCollected.
                if (rewardsList[i].subTasks.Count - 1 > index)
                {
                    rewardsList[i].currentSubTaskIndex++;
                }

                unClaimCount--;

                SaveDataToPlayerPrefs();
            }
        }
    }

    void RefreshFileSystem()
    {
    }

    /// <summary>
    /// Holds one reward definition parsed from JSON, plus runtime progress in currentSubTaskIndex,
    /// which points at the subtask the claim button acts on.
    /// </summary>
    public class RewardItemTemplate
    {
        public int rewardID;
        public RewardType rewardType;
        public string title;
        public List<RewardSubTask> subTasks;
        public int currentSubTaskIndex;
        /// <summary>
        /// Uses substring matching, so the longer names ArmoredArcherKillCount and
        /// ArmoredAxemenKillCount must be tested before ArcherKillCount and AxemenKillCount, which
        /// they contain. An empty or unknown string leaves rewardType at the enum's default value.
        /// </summary>
        public void SetRewardType(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                Debug.LogError("[REWARD SYSTEM] - Reward Type is Empty !!");
                return;
            }
            else if (str.Contains("Login"))
            {
                this.rewardType = RewardType.Login;
            }
            else if (str.Contains("Sharing"))
            {
                this.rewardType = RewardType.Sharing;
            }
            else if (str.Contains("Invite"))
            {
                this.rewardType = RewardType.Invite;
            }
            else if (str.Contains("ArmoredArcherKillCount"))
            {
                this.rewardType = RewardType.ArmoredArcherKillCount;
            }
            else if (str.Contains("ArcherKillCount"))
            {
                this.rewardType = RewardType.ArcherKillCount;
            }
            else if (str.Contains("SpearmenKillCount"))
            {
                this.rewardType = RewardType.SpearmenKillCount;
            }
            else if (str.Contains("BomberKillCount"))
            {
                this.rewardType = RewardType.BomberKillCount;
            }
            else if (str.Contains("ArmoredAxemenKillCount"))
            {
                this.rewardType = RewardType.ArmoredAxemenKillCount;
            }
            else if (str.Contains("AxemenKillCount"))
            {
                this.rewardType = RewardType.AxemenKillCount;
            }
            else if (str.Contains("HeadShots"))
            {
                this.rewardType = RewardType.HeadShots;
            }
            else
            {
                Debug.LogError("[REWARD SYSTEM] - Unknown Reward Type found !!");
            }
        }
    }

    /// <summary>
    /// One stage of a reward: the Target count to reach, the coin reward added on claim, the XP
    /// value and the persisted status.
    /// </summary>
    public class RewardSubTask
    {
        public int Target;
        public string TargetDesc;
        public int Reward_OnComplete;
        public int XP_OnComplete;
        public RewardCompletionStatus status_Completion;
    }

    /// <summary>
    /// These numeric values are written to PlayerPrefs and parsed back on load, so they must stay
    /// stable.
    /// </summary>
    public enum RewardCompletionStatus
    {
        NotCompleted = 0,
        CompletedAndUnclaimed = 1,
        RewardCollected = 2
    }
}
