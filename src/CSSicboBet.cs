/*
 * MessageOut tagged CS_SB_BET, carrying the table, a coin amount and an int gate.
 */
using UnityEngine;

[Message("CS_SB_BET", true)]
public class CSSicboBet : MessageOut
{
    public CSSicboBet()
    {
    }

    public TableInfo tableInfo { get; set; }
    public long coin { get; set; }
    public int gate { get; set; }
}
