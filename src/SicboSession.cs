/*
 * Sicbo session extending TableSession with players, bet settings, past SicboResInfo results, the
 * current result and the winning gates.
 */
using System.Collections.Generic;
using UnityEngine;

public class SicboSession : TableSession
{
    public SicboSession()
    {
    }

    public List<PlayerInfo> playerInfos { get; set; }
    public List<long> betConfigs { get; set; }
    public List<SicboResInfo> statistics { get; set; }
    public SicboResInfo resInfo { get; set; }
    public List<SicboConfig.Gate> gateWins { get; set; }
}
