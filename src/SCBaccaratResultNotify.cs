/*
 * MessageIn tagged SC_BCR_RES, carrying the table and a list of CoinCheckout entries, each pairing
 * a user id with a coin amount and a balance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Message("SC_BCR_RES", true)]
public class SCBaccaratResultNotify : MessageIn
{
    public SCBaccaratResultNotify()
    {
    }

    public TableInfo tableInfo { get; set; }
    public List<CoinCheckout> coinCheckouts { get; set; }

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
