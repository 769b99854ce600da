/*
 * MessageIn tagged SC_SLOT_SET_LINES with the table and lineIds, matching the fields of
 * CSSlotSetLines.
 */
using UnityEngine;

[Message("SC_SLOT_SET_LINES", true)]
public class SCSlotSetLines : MessageIn
{
    public SCSlotSetLines()
    {
    }

    public TableInfo tableInfo { get; set; }
    public int[] lineIds { get; set; }
 
    public override void Execute()
    {
        
    }
}
