/*
 * One wheel item, held as three ints: id, type and value.
 */
using UnityEngine;

public class WheelItemInfo
{
    public WheelItemInfo()
    {
    }

    public int id { get; set; }
    public int type { get; set; }
    public int value { get; set; }
}
