/*
 * MessageIn tagged SC_MNSB_BET with a bet's table, coin and gate, plus balance, gateCoin and
 * gateBet. It has one more long than the baccarat and sicbo bet replies.
 */
using System;
using UnityEngine;

[Message("SC_MNSB_BET", true)]
public class SCMiniSicboBet : MessageIn
{
    public SCMiniSicboBet()
    {
    }

    public TableInfo tableInfo { get; set; }
    public long coin { get; set; }
    public int gate { get; set; }
    public long balance { get; set; }
    public long gateCoin { get; set; }
    public long gateBet { get; set; }
    private static string TAG = typeof(SCMiniSicboBet).Name;
    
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
