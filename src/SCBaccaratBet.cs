/*
 * MessageIn tagged SC_BCR_BET with a bet's table, coin and gate, plus balance and gateCoin.
 * SCBaccaratBetNotify and SCSicboBetNotify both extend this class.
 */
using System;
using UnityEngine;

[Message("SC_BCR_BET", true)]
public class SCBaccaratBet : MessageIn
{
    public SCBaccaratBet()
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
