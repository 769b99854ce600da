/*
 * MessageIn tagged SC_ROU_RES, carrying the table and a list of CoinCheckout entries, each a user
 * id with a coin amount and a balance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Message("SC_ROU_RES", true)]
public class ScRoulletteResultNotify : MessageIn
{
    public ScRoulletteResultNotify()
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
