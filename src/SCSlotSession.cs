/*
 * MessageIn tagged SC_SLOT_SESSION, carrying a table and its SlotSession.
 */
using UnityEngine;

[Message("SC_SLOT_SESSION", true)]
public class SCSlotSession : MessageIn
{
    public SCSlotSession()
    {
    }

    public TableInfo tableInfo { get; set; }
    public SlotSession tableSession { get; set; }

    public override  void Execute()
    {
        
    }
}
