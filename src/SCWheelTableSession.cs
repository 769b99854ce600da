/*
 * MessageIn tagged SC_WHEEL_SESSION, carrying a table and its WheelSession, which adds numItem and
 * freeSpin to the TableSession fields.
 */
using System;
using UnityEngine;

[Message("SC_WHEEL_SESSION", true)]
public class SCWheelTableSession : MessageIn
{
    public SCWheelTableSession()
    {
    }

    public TableInfo tableInfo { get; set; }
    public WheelSession tableSession { get; set; }

    private static string TAG = typeof(SCWheelTableSession).Name;
    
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
