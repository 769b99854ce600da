/*
 * MessageIn tagged SC_SLOT_SPIN, carrying balance, freeSpin, lineIds and grid. The grid is a
 * jagged int[][], so its rows may differ in length.
 */
using UnityEngine;

[Message("SC_SLOT_SPIN", true)]
public class SCSlotSpin : MessageIn
{
    public SCSlotSpin()
    {
    }

    public TableInfo tableInfo { get; set; }
    public long balance { get; set; }
    public int freeSpin { get; set; }
    public int[] lineIds { get; set; }
    public int[][] grid { get; set; }
  
    public override void Execute()
    {
        
    }
}
