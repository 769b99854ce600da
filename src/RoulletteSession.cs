/*
 * Roulette session data. RoulletteSession extends TableSession with bets, coins, players, winning
 * gates as ints, a history of RoulletteResInfo and the current result. Each RoulletteResInfo pairs
 * a round id with its spin.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoulletteResInfo
{
    public RoulletteResInfo()
    {
    }
    
    public int roundId { get; set; }
    public RoulletteSpinInfo res { get; set; }
}

public class RoulletteSession : TableSession
{
    public RoulletteSession()
    {
    }

    public List<long> betConfigs { get; set; }
    public List<long> coins { get; set; }
    public List<long> bets { get; set; }
    public List<RoulletteResInfo> statistics { get; set; }
    public List<PlayerInfo> playerInfos { get; set; }
    public List<int> gateWins { get; set; }
    public RoulletteResInfo resInfo { get; set; }
}
