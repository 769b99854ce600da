/*
 * MessageIn tagged SC_SLOT_RES. It carries freeSpin and freeSpinBalance counts, a score, coin,
 * balance and explosiveCoin, and a bonus with its bonusGameId.
 */
using UnityEngine;
[Message("SC_SLOT_RES", true)]
public class SCSlotRes : MessageIn
{
    public SCSlotRes()
    {
    }
    
    public TableInfo tableInfo { get; set; }
    public int freeSpin { get; set; }
    public int freeSpinBalance { get; set; }
    public int score { get; set; }
    public long coin { get; set; }
    public long balance { get; set; }
    public long explosiveCoin { get; set; }
    public int bonus { get; set; }
    public int bonusGameId { get; set; }

    public override void Execute()
    {
        
    }
}
