/*
 * MessageIn tagged SC_SB_DICE, carrying a SicboResInfo (whose isBig sums res) and the winning
 * gates as SicboConfig.Gate values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Message("SC_SB_DICE", true)]
public class SCSicboDice : MessageIn
{
    public SCSicboDice()
    {
    }

    public TableInfo tableInfo { get; set; }
    public SicboResInfo resInfo { get; set; }
    public List<SicboConfig.Gate> gateWins { get; set; }
    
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
