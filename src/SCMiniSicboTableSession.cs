/*
 * MessageIn tagged SC_MNSB_SESSION, carrying a table and its MiniSicboTableSession, whose arrays
 * hold bet settings, coins, bets, player counts and the latest result.
 */
using System;
using UnityEngine;

[Message("SC_MNSB_SESSION", true)]
public class SCMiniSicboTableSession : MessageIn
{
    public SCMiniSicboTableSession()
    {
    }

    public TableInfo tableInfo { get; set; }
    public MiniSicboTableSession tableSession { get; set; }
    private static string TAG = typeof(SCMiniSicboTableSession).Name;
    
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
