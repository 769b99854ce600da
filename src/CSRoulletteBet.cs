/*
 * MessageOut tagged CS_ROU_BET, carrying the table, a coin amount and an int gate.
 */
using UnityEngine;

[Message("CS_ROU_BET", true)]
public class CSRoulletteBet : MessageOut
{
    public CSRoulletteBet()
    {
    }

    public TableInfo tableInfo { get; set; }
    public long coin { get; set; }
    public int gate { get; set; }
}
