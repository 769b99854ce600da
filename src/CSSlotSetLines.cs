/*
 * MessageOut tagged CS_SLOT_SET_LINES, carrying the table and an array of line ids.
 */
using UnityEngine;

[Message("CS_SLOT_SET_LINES", true)]
public class CSSlotSetLines : MessageOut
{
    public CSSlotSetLines()
    {
    }

    public TableInfo tableInfo { get; set; }
    public int[] lineIds { get; set; }
}
