/*
 * MessageIn tagged SC_MNSB_INFO_NOTIFY, carrying three arrays (coins, bets and players) that
 * mirror the coins, bets and numPlayers arrays of MiniSicboTableSession.
 */
using System;
using UnityEngine;

[Message("SC_MNSB_INFO_NOTIFY", true)]
public class SCMiniSicboInfoNotify : MessageIn
{
    public SCMiniSicboInfoNotify()
    {
    }

    public TableInfo tableInfo { get; set; }
    public long[] coins { get; set; }
    public long[] bets { get; set; }
    public int[] players { get; set; }
    private static string TAG = typeof(SCMiniSicboInfoNotify).Name;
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
