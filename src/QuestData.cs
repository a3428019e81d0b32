/*
 * Describes one quest as inspector-serialized data: display names, a reward type and amount, and
 * the quest type and target count. GetReward grants the reward through MoneyData or TicketData,
 * and GetRewardText formats it in Korean or English.
 */
using UnityEngine;

[System.Serializable]
public class QuestData
{
    public string questName;
    public string questName_e;
    public E_QuestReward rewardType;
    /// <summary>
    /// Stored as text and parsed with int.Parse when granted, so it must hold a plain integer.
    /// </summary>
    public string rewardCount;
    public E_QuestType questType;
    public int questCount;

    public void GetReward()
    {
        switch (rewardType)
        {
            case E_QuestReward.Pear:
                MoneyData.Addpear(int.Parse(rewardCount));
                break;
            case E_QuestReward.Ticket:
                TicketData.Instance.AddTicket(int.Parse(rewardCount), true);
                break;
        }
    }

    /// <summary>
    /// Korean puts the noun first and appends a counter, so 5 tickets gives "티켓 5개". English puts
    /// the number first, giving "5 Ticket", and shows Pear as Shell.
    /// </summary>
    public string GetRewardText(bool _isKR)
    {
        string text;
        if(_isKR)
        {
            switch (rewardType)
            {
                case E_QuestReward.Ticket:
                    text = "티켓 ";
                    break;
                case E_QuestReward.Pear:
                    text = "조개 ";
                    break;
                default:
                    text = "NULL ";
                    break;
            }
            text += rewardCount + "개";
        }
        else
        {
            text = rewardCount;
            switch (rewardType)
            {
                case E_QuestReward.Ticket:
                    text += " Ticket";
                    break;
                case E_QuestReward.Pear:
                    text += " Shell";
                    break;
                default:
                    text += " NULL";
                    break;
            }
        }

        return text;
    }
}
