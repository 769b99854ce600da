/*
 * One spin result, held as an id, a number and an int color.
 */
using UnityEngine;

public class RoulletteSpinInfo
{
    public RoulletteSpinInfo()
    {
    }
    
    public int id { get; set; }
    public int number { get; set; }
    public int color { get; set; }
}
