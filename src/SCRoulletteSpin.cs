/*
 * MessageIn tagged SC_ROU_SPIN, carrying the round's RoulletteResInfo and an int array of winning
 * gates.
 */
using System;
using UnityEngine;

[Message("SC_ROU_SPIN", true)]
public class ScRoulletteSpin : MessageIn
{
    public ScRoulletteSpin()
    {
    }

    public TableInfo tableInfo { get; set; }
    public RoulletteResInfo resInfo { get; set; }
    public int[] gateWins;
    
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
