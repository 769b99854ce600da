/*
 * MessageIn tagged SC_SB_BET with a bet's table, coin and gate, plus balance and gateCoin, the
 * same fields as SCBaccaratBet.
 */
using System;
using UnityEngine;

[Message("SC_SB_BET", true)]
public class SCSicboBet : MessageIn
{
    public SCSicboBet()
    {
    }

    public TableInfo tableInfo { get; set; }
    public long coin { get; set; }
    public int gate { get; set; }
    public long balance { get; set; }
    public long gateCoin { get; set; }
    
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
