/*
 * MessageOut tagged CS_WHEEL_SPIN whose only payload is the table.
 */
using UnityEngine;

[Message("CS_WHEEL_SPIN", true)]
public class CSWheelSpin : MessageOut
{
    public CSWheelSpin()
    {
    }

    public TableInfo tableInfo { get; set; }
}
