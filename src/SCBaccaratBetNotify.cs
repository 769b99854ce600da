/*
 * Has the same fields as SCBaccaratBet, tagged SC_BCR_BET_NOTIFY, plus a userId.
 */
using System;
using UnityEngine;

[Message("SC_BCR_BET_NOTIFY", true)]
public class SCBaccaratBetNotify : SCBaccaratBet
{
    public SCBaccaratBetNotify()
    {
    }

    public int userId { get; set; }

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
