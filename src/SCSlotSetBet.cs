/*
 * MessageIn tagged SC_SLOT_SET_BET with the table and bet, matching the fields of CSSlotSetBet.
 */
using UnityEngine;

[Message("SC_SLOT_SET_BET", true)]
public class SCSlotSetBet : MessageIn
{
    public SCSlotSetBet()
    {
    }

    public TableInfo tableInfo { get; set; }
    public long bet { get; set; }
 
    public override void Execute()
    {
        
    }
}
