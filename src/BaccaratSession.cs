/*
 * Data types for a baccarat table's session. BaccaratSession extends TableSession with bet
 * settings, coins, bets, players, dealt card decks and winning gates. BaccaratStatisticInfo holds
 * the result history with counts and result types.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaccaratSession : TableSession
{
    public BaccaratSession()
    {
    }

    public List<long> betConfigs { get; set; }
    public List<long> coins { get; set; }
    public List<long> bets { get; set; }
    public BaccaratStatisticInfo statisticInfo { get; set; }
    public List<PlayerInfo> playerInfos { get; set; }
    public List<CardDeckInfo> cardDeckInfos { get; set; }
    public List<BaccaratConfig.Gate> gateWins { get; set; }
}

public class BaccaratStatisticInfo
{
    public BaccaratStatisticInfo()
    {
    }

    public BaccaratResInfo[] resInfos;
    public int[] counts { get; set; }
    public List<BaccaratConfig.ResType> resTypes { get; set; }
}
