/*
 * MessageIn tagged SC_SB_BET_NOTIFY. It extends SCBaccaratBet and adds a userId to the table,
 * coin, gate, balance and gateCoin data.
 */
using System;
using UnityEngine;

[Message("SC_SB_BET_NOTIFY", true)]
public class SCSicboBetNotify : SCBaccaratBet
{
    public SCSicboBetNotify()
    {
    }

    public int userId { get; set; }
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
