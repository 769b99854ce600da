/*
 * MessageIn tagged SC_WHEEL_SPIN, carrying freeSpin and one WheelItemInfo, which is itself three
 * ints: id, type and value.
 */
using System;
using UnityEngine;

[Message("SC_WHEEL_SPIN", true)]
public class SCWheelSpin : MessageIn
{
    public SCWheelSpin()
    {
    }

    public TableInfo tableInfo { get; set; }
    public int freeSpin { get; set; }
    public WheelItemInfo itemInfo { get; set; }

    private static string TAG = typeof(SCWheelSpin).Name;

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
