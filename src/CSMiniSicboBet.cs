/*
 * MessageOut tagged CS_MNSB_BET, carrying the table, a coin amount and an int gate.
 */
using UnityEngine;

[Message("CS_MNSB_BET", true)]
public class CSMiniSicboBet : MessageOut
{
    public CSMiniSicboBet()
    {
    }

    public TableInfo tableInfo { get; set; }
    public long coin { get; set; }
    public int gate { get; set; }
}
