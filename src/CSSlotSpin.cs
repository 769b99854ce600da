/*
 * MessageOut tagged CS_SLOT_SPIN whose only payload is the table.
 */
using UnityEngine;

[Message("CS_SLOT_SPIN", true)]
public class CSSlotSpin : MessageOut
{
    public CSSlotSpin()
    {
    }

    public TableInfo tableInfo { get; set; }
}
