/*
 * Slot session adding bet settings, allLines as a jagged int[][], the chosen lineIds and freeSpin.
 */
using UnityEngine;

public class SlotSession : TableSession
{
    public SlotSession()
    {
    }
    
    public long[] betConfigs { get; set; }
    public int[][] allLines { get; set; }
    public int[] lineIds { get; set; }
    public int freeSpin { get; set; }
}
