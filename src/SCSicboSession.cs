/*
 * MessageIn tagged SC_SB_SESSION, carrying a table and its SicboSession with players, result
 * history and winning gates.
 */
using System;
using UnityEngine;

[Message("SC_SB_SESSION", true)]
public class SCSicboSession : MessageIn
{
    public SCSicboSession()
    {
    }

    public TableInfo tableInfo { get; set; }
    public SicboSession tableSession { get; set; }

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
