/*
 * Wheel session adding numItem and freeSpin to TableSession.
 */
using UnityEngine;

public class WheelSession : TableSession
{
    public WheelSession()
    {
    }

    public int numItem { get; set; }
    public int freeSpin { get; set; }
}
