using System;
using UnityEngine;

/// <summary>
/// Starts a solo lesson for one ticket.
/// </summary>
public class SoloButton : MonoBehaviour
{
    /// <summary>
    /// Without a ticket nothing happens and the popup stays open.
    /// </summary>
    public void ToSolo(Action _close)
    {
        if (!TicketData.Instance.MinusTicket())
        {
            return;
        }
        _close();
        SceneMove.SceneChange_s("DanceSolo");
    }
}
