/*
 * Bets on one gate as an int array; this is like PlayerBetInfo, but with int amounts rather than
 * long.
 */
using UnityEngine;

public class SicboBetInfo
{
    public SicboBetInfo()
    {
    }

    public int gate { get; set; }
    public int[] bets { get; set; }
}
