/*
 * MessageOut tagged CS_SLOT_SET_BET, carrying the table and a single bet amount.
 */
using UnityEngine;

[Message("CS_SLOT_SET_BET", true)]
public class CSSlotSetBet : MessageOut
{
    public CSSlotSetBet()
    {
    }
    
    public TableInfo tableInfo { get; set; }
    public long bet { get; set; }

}
