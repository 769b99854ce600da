/*
 * MessageIn tagged SC_MNSB_RES, carrying a single CoinCheckout for the table; the baccarat,
 * roulette and sicbo results carry a list instead.
 */
using System;
using UnityEngine;

[Message("SC_MNSB_RES", true)]
public class SCMiniSicboRes : MessageIn
{
    public SCMiniSicboRes()
    {
    }

    public TableInfo tableInfo { get; set; }
    public CoinCheckout coinCheckout { get; set; }
    private static string TAG = typeof(SCMiniSicboRes).Name;
    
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
