using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Lazy singleton for lesson tickets, saved in ObscuredPrefs under "Ticket" (a new player has
/// none); like SkillData, every access reloads the saved count.
/// </summary>
public class TicketData
{
    private static TicketData instance;

    private int ticket;

    public static TicketData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TicketData();
            }
            instance.ticket = ObscuredPrefs.GetInt("Ticket", 0);
            return instance;
        }
    }

    /// <summary>
    /// Clamps at zero like MoneyData.Addpear. The count is always stored; _isSave also writes the
    /// prefs out at once.
    /// </summary>
    public void AddTicket(int _count, bool _isSave)
    {
        ticket += _count;
        if (ticket < 0)
            ticket = 0;
        ObscuredPrefs.SetInt("Ticket", ticket);
        if (_isSave)
            ObscuredPrefs.Save();
    }

    /// <summary>
    /// Spends one ticket and counts the Ticket_Minus quest; without a ticket nothing is spent and
    /// it returns false.
    /// </summary>
    public bool MinusTicket()
    {
        if (ticket <= 0)
            return false;
        AddTicket(-1, true);
        QuestDataContainer.AddQuestCount(E_QuestType.Ticket_Minus);
        return true;
    }
}
