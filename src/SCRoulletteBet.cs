/*
 * MessageIn tagged SC_ROU_BET with a bet's table, coin and gate, plus balance, gateCoin and
 * totalBet. The notify form, ScRoulletteBetNotify, has a userId in place of totalBet.
 */
using System;
using UnityEngine;

[Message("SC_ROU_BET", true)]
public class SCRoulletteBet : MessageIn
{
    public SCRoulletteBet()
    {
    }

    public TableInfo tableInfo { get; set; }
    public long coin { get; set; }
    public int gate { get; set; }
    public long balance { get; set; }
    public long gateCoin { get; set; }
    public long totalBet { get; set; }
    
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
