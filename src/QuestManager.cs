using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Tracks three active quests and a pool of waiting ones, all created in Awake. When the full game
/// is running and the goal button is interactable, Update checks each active quest every frame
/// against GameStat or the counters and flags here, which other code updates. It also writes the
/// quest's progress text. On completion it pays the quest's gold, shows a "+gold" popup at the goal
/// button, plays a sound and calls ChangeQuest. ChangeQuest replaces the finished quest with its
/// named follow-up, or failing that the first waiting quest that does not need a predecessor.
/// ActivateQuest then resets that quest's counter so progress starts from the swap.
/// </summary>
public class QuestManager : MonoBehaviour
{
    /// <summary>
    /// index selects the completion rule in Update's switch. Quests with request_previous set are
    /// skipped by ChangeQuest's fallback search, so they become active only when a completed quest
    /// names them as nextIndex.
    /// </summary>
    public class Quest
    {
        public int index;
        public int gold;
        public string description = "";
        public string progress = "";
        public bool request_previous = false;
    }
    public static QuestManager Instance;

    public List<Quest> ActiveQuest = new List<Quest>();
    public List<Quest> AvailableQuest = new List<Quest>();

    void Awake()
    {
        Instance = this;
        // Quests 0, 2 and 4 start active, and all others wait in AvailableQuest in the order they
        // are added here. That order decides fallback picks.
        ActiveQuest.Add(new Quest() { description = "Make a level 2 building\n\n", index = 0, gold = 5 });
        AvailableQuest.Add(new Quest() { description = "Make a level 3 building\n\n", index = 1, gold = 5, request_previous = true });
        ActiveQuest.Add(new Quest() { description = "Score 1000 or more in \na game\n", index = 2, gold = 5 });
        AvailableQuest.Add(new Quest() { description = "Score 2000 or more in \na game\n", index = 3, gold = 5, request_previous = true });
        ActiveQuest.Add(new Quest() { description = "Used the parking lot \n5 times in a game\n", index = 4, gold = 5});
        AvailableQuest.Add(new Quest() { description = "Used UNDO 3 times in \na game\n", index = 5, gold = 5 });
        AvailableQuest.Add(new Quest() { description = "Place 50 blue tiles\n\n", index = 6, gold = 5 });
        AvailableQuest.Add(new Quest() { description = "Place 50 green tiles\n\n", index = 7, gold = 5 });
        AvailableQuest.Add(new Quest() { description = "Place 50 yellow tiles\n\n", index = 8, gold = 5 });
        AvailableQuest.Add(new Quest() { description = "Score 5000 or more in a game\n\n", index = 9, gold = 5, request_previous= true });
        AvailableQuest.Add(new Quest() { description = "Score 10,000 or more in a game\n\n", index = 10, gold = 5, request_previous = true });
        AvailableQuest.Add(new Quest() { description = "Score 20,000 or more in a game\n\n", index = 11, gold = 5, request_previous = true });
        AvailableQuest.Add(new Quest() { description = "Make 10 matches in a game\n\n", index = 12, gold = 5 });
        AvailableQuest.Add(new Quest() { description = "Make 20 matches in a game\n\n", index = 13, gold = 5, request_previous = true });

    }

    /// <summary>
    /// Set by other code. Only madeMatch2 and madeMatch3 are read here, by quests 0 and 1.
    /// </summary>
    public bool
       madeMatch1,
       madeMatch2,
       madeMatch3,
       madeMatch4,
       madeMatch5,
       madeMatch6;

    /// <summary>
    /// Per-game counters for the non-score quests. Quests 12 and 13 share matchMade, and activating
    /// either one resets it.
    /// </summary>
    public int
       parkingUsed,
       undoUsed,
       blueUsed,
       greenUsed,
       yellowUsed,
       matchMade;

    void Update ()
    {
        // Quest checks pause completely in a non-full game or while the goal button is not
        // interactable.
        if(!GameManager.IS_FULL_GAME)
        {
            return;
        }
        if (HudManager.Instance.ButtonGoal.interactable == false)
        {
            return;
        }
        // ChangeQuest edits ActiveQuest during this loop. A replacement goes into the same
        // position and is first checked on the next frame. If no replacement exists, the following
        // quest shifts into position i and is not examined until the next frame.
        for (int i = 0; i < ActiveQuest.Count; i++ )
        {
            Quest quest = ActiveQuest[i];
            bool completed = false;
            // -1 matches no quest index, so ChangeQuest goes straight to its fallback search.
            int nextIndex = -1;
            // For example, with Scores at 1250, quest 2 shows "1250/1000", completes, and asks for
            // quest 3 as its follow-up.
            switch (quest.index)
            {
                case 0:
                    if(madeMatch2)
                    {
                        completed = true;
                        nextIndex = 1;
                    }
                    
                    break;
                case 1:
                    if (madeMatch3)
                    {
                        completed = true;
                    }
                    
                    break;
                case 2:
                    // Score quests read GameStat.Scores directly and ActivateQuest has no reset
                    // for them. If the score is already 2500 when quest 3 is activated, quest 3
                    // completes on the next frame and chains to 9.
                    if (GameStat.Scores >= 1000)
                    {
                        completed = true;
                        nextIndex = 3;
                    }
                    quest.progress = "" + GameStat.Scores + "/1000";
                    break;
                case 3:
                    if (GameStat.Scores >= 2000)
                    {
                        completed = true;
                        nextIndex = 9;
                    }
                    quest.progress = "" + GameStat.Scores + "/2000";
                    break;
                case 4:
                    if(parkingUsed >= 5)
                    {
                        completed = true;
                    }
                    quest.progress = "" + parkingUsed + "/5";
                    break;
                case 5:
                    if (undoUsed >= 3)
                    {
                        completed = true;
                    }
                    quest.progress = "" + undoUsed + "/3";
                    break;
                case 6:
                    if (blueUsed >= 50)
                    {
                        completed = true;
                    }
                    quest.progress = "" + blueUsed + "/50";
                    break;
                case 7:
                    if (greenUsed >= 50)
                    {
                        completed = true;
                    }
                    quest.progress = "" + greenUsed + "/50";
                    break;
                case 8:
                    if (yellowUsed >= 50)
                    {
                        completed = true;
                    }
                    quest.progress = "" + yellowUsed + "/50";
                    break;
                case 9:
                    if (GameStat.Scores >= 5000)
                    {
                        completed = true;
                        nextIndex = 10;
                    }
                    quest.progress = "" + GameStat.Scores + "/5000";
                    break;
                case 10:
                    if (GameStat.Scores >= 10000)
                    {
                        completed = true;
                        nextIndex = 11;
                    }
                    quest.progress = "" + GameStat.Scores + "/10000";
                    break;
                case 11:
                    if (GameStat.Scores >= 20000)
                    {
                        completed = true;
                    }
                    quest.progress = "" + GameStat.Scores + "/20000";
                    break;
                case 12:
                    if (matchMade >= 10)
                    {
                        completed = true;
                        nextIndex = 13;
                    }
                    quest.progress = "" + matchMade + "/10";
                    break;
                case 13:
                    if (matchMade >= 20)
                    {
                        completed = true;
                    }
                    quest.progress = "" + matchMade + "/20";
                    break;
            }

            if(completed)
            {
                GameStat.AddMoney(quest.gold, false);
                TextPopupManager.Instance.SpawnMoneyCollect(HudManager.Instance.ButtonGoal.gameObject, "+"+quest.gold,Color.yellow, 0.8f);
                SoundManager.Play(SoundManager.Instance.ClipTutorialComplete);
                ChangeQuest(quest.index,nextIndex);
            }
        }
    }

    /// <summary>
    /// Clears only the flag or counter the given quest reads. Score quests (2, 3, 9, 10, 11) and
    /// unknown indexes have nothing to reset.
    /// </summary>
    public void ActivateQuest(int index)
    {
        if( index == 0)
        {
            madeMatch2 = false;
        }
        if (index == 1)
        {
            madeMatch3 = false;
        }
        if (index == 4)
        {
            parkingUsed = 0;
        }
        if (index == 5)
        {
            undoUsed = 0;
        }
        if (index == 6)
        {
            blueUsed = 0;
        }
        if (index == 7)
        {
            greenUsed = 0;
        }
        if (index == 8)
        {
            yellowUsed = 0;
        }
        if (index == 12)
        {
            matchMade = 0;
        }
        if (index == 13)
        {
            matchMade = 0;
        }
    }

    /// <summary>
    /// The replacement goes into the position the finished quest occupied, so the other active
    /// quests keep their order. For example, when quest 0 at position 0 completes, quest 1 is
    /// inserted at 0, madeMatch3 is cleared, and quest 1 leaves AvailableQuest.
    /// </summary>
    private void ChangeQuest(int from, int to)
    {
        int location = -1;
        for (int i = 0; i < ActiveQuest.Count; i++ )
        {
            if(ActiveQuest[i].index == from)
            {
                location = i;
                ActiveQuest.RemoveAt(i);
                break;
            }
        }

        // find a specific next index
        for (int i = 0; i < AvailableQuest.Count; i++)
        {
            if (AvailableQuest[i].index == to)
            {
                ActiveQuest.Insert(location, AvailableQuest[i]);
                ActivateQuest(AvailableQuest[i].index);
                AvailableQuest.RemoveAt(i--);
                return;
            }
        }

        // find next index that does not need previous one
        for (int i = 0; i < AvailableQuest.Count; i++)
        {
            if (AvailableQuest[i].request_previous == false)
            {
                ActiveQuest.Insert(location, AvailableQuest[i]);
                ActivateQuest(AvailableQuest[i].index);
                AvailableQuest.RemoveAt(i--);
                return;
            }
        }
    }
}
