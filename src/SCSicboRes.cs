/*
 * MessageIn tagged SC_SB_RES, carrying the table, a list of CoinCheckout entries and an int win.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Message("SC_SB_RES", true)]
public class SCSicboRes : MessageIn
{
    public SCSicboRes()
    {
    }

    public TableInfo tableInfo { get; set; }
    public List<CoinCheckout> coinCheckouts { get; set; }
    public int win { get; set; }
    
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
