/*
 * MessageIn tagged SC_ROU_SESSION, carrying a table's RoulletteSession together with an array of
 * RoulletteSpinInfo items.
 */
using System;
using UnityEngine;

[Message("SC_ROU_SESSION", true)]
public class ScRoulletteSession : MessageIn
{
    public ScRoulletteSession()
    {
    }

    public TableInfo tableInfo { get; set; }
    public RoulletteSession tableSession { get; set; }
    public RoulletteSpinInfo[] listItem { get; set; }
    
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
