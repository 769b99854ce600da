/*
 * MessageIn tagged SC_MNSB_DICE, carrying the res int array and a single int winning gate, the
 * same shape that MiniSicboTableSession keeps for its result.
 */
using System;
using UnityEngine;

[Message("SC_MNSB_DICE", true)]
public class SCMiniSicboDice : MessageIn
{
    public SCMiniSicboDice()
    {
    }

    public TableInfo tableInfo { get; set; }
    public int[] res { get; set; }
    public int gateWin { get; set; }
    private static string TAG = typeof(SCMiniSicboDice).Name;
    
    public override void Execute()
    {
        try
        {
            
        }
        catch (Exception e)
        {
            AppUtils.Error(e);
        }
    }
}
