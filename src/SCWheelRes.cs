/*
 * MessageIn tagged SC_WHEEL_RES, carrying a CoinCheckout, freeSpin and getFreeSpin counts, and a
 * TicketInfo.
 */
using UnityEngine;

[Message("SC_WHEEL_RES", true)]
public class SCWheelRes : MessageIn
{
    public SCWheelRes()
    {
    }

    public TableInfo tableInfo { get; set; }
    public CoinCheckout coinCheckout { get; set; }
    public int freeSpin { get; set; }
    public int getFreeSpin { get; set; }
    public TicketInfo ticketInfo { get; set; }
}
