/*
 * Mini sicbo session holding arrays of bet settings, player counts, coins and bets, plus
 * statistics, the result array res and a single int winning gate.
 */
using UnityEngine;

public class MiniSicboTableSession : TableSession
{
    public MiniSicboTableSession()
    {
    }

    public long[] betConfigs { get; set; }
    public int[] numPlayers { get; set; }
    public long[] coins { get; set; }
    public long[] bets { get; set; }
    public int[] statistics { get; set; }
    public int[] res { get; set; }
    public int gateWin { get; set; }
}
