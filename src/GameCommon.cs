/*
 * Shared table data types and the join, leave and state messages used across the games. TableInfo
 * names a game, table and round and travels in most messages; TableSession is the base that the
 * per-game session types extend. SCJoinGame.Execute turns a successful join into a TableInfo. It
 * then either asks at once for that table's session with CSGetTableSession or stores the table on
 * GameManager as the main table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Identifies one table in one round. bet is marked JsonIgnore, so Newtonsoft.Json leaves it out
/// when serializing and does not fill it when deserializing; it is set in code, as SCJoinGame does.
/// </summary>
public class TableInfo
{
    public TableInfo()
    {
    }

    public int gameId { get; set; }
    public int tableId { get; set; }
    public int roundId { get; set; }
    [JsonIgnore]
    public long bet { get; set; }
}

/// <summary>
/// Base class that BaccaratSession, MiniSicboTableSession, RoulletteSession, SicboSession,
/// SlotSession and WheelSession extend with their own game data.
/// </summary>
public class TableSession
{
    public TableSession()
    {
    }

    public int roundId { get; set; }
    public int state { get; set; }
    public long timeRemaining { get; set; }
    public long bet { get; set; }
}

/// <summary>
/// Pairs a user id with a coin amount and a balance. SCMiniSicboRes carries one of these, while
/// SCSicboRes carries a list.
/// </summary>
public class CoinCheckout
{
    public CoinCheckout()
    {
    }

    public int userId { get; set; }
    public long coin { get; set; }
    public long balance { get; set; }
}

/// <summary>
/// Bets placed on one gate, kept as an array of long amounts.
/// </summary>
public class PlayerBetInfo
{
    public PlayerBetInfo()
    {
    }

    public int gate { get; set; }
    public long[] bets { get; set; }
}

public class PlayerInfo
{
    public PlayerInfo()
    {
    }

    public UserInfo userInfo { get; set; }
    public int sit { get; set; }
    public bool playing { get; set; }
    public List<PlayerBetInfo> betInfos { get; set; }
}

[Message("SC_JOIN_GAME", true)]
public class SCJoinGame : MessageIn
{
    public SCJoinGame()
    {
    }

    public int gameId { get; set; }
    public int tableId { get; set; }
    public long bet { get; set; }

    private static string TAG = typeof(SCJoinGame).Name;

    /// <summary>
    /// Catches any exception and passes it to AppUtils.Error, so a bad message does not escape
    /// Execute.
    /// </summary>
    public override void Execute()
    {
        try
        {
            if (IsSuccess())
            {
                // roundId stays at its default 0, because this reply carries no round.
                TableInfo tableInfo = new TableInfo();
                tableInfo.gameId = gameId;
                tableInfo.tableId = tableId;
                tableInfo.bet = bet;
                switch (gameId)
                {
                    // Only MINI_SICBO and WHEEL load a session straight away; all other games just
                    // keep the table as the main table.
                    case (int)GameId.MINI_SICBO:
                    case (int)GameId.WHEEL:
                        // tableInfo.bet is JsonIgnore, so the stake stored above is not sent
                        // back with this request.
                        CSGetTableSession cs = new CSGetTableSession();
                        cs.tableInfo = tableInfo;
                        SendMessage(cs);
                        break;
                    default:
                        Singleton<GameManager>.Instance.mainTableInfo = tableInfo;
                        break;
                }
            }
        }
        catch (Exception e)
        {
            AppUtils.Error(e);
        }
    }
}

/// <summary>
/// Asks for a table's session; SCJoinGame sends it right after a successful join to MINI_SICBO or
/// WHEEL.
/// </summary>
[Message("CS_GET_TABLE_SESSION", true)]
public class CSGetTableSession : MessageOut
{
    public TableInfo tableInfo { get; set; }
}

/// <summary>
/// Join request holding a game id and a stake but no table id; the SCJoinGame reply returns the
/// table id.
/// </summary>
[Message("CS_JOIN_GAME", true)]
public class CSJoinGame : MessageOut
{
    public CSJoinGame()
    {
    }

    public int gameId { get; set; }
    public long bet { get; set; }
}

[Message("CS_LEAVE_GAME", true)]
public class CSLeaveGame : MessageOut
{
    public CSLeaveGame()
    {
    }

    public TableInfo tableInfo { get; set; }
}

[Message("SC_JOIN_GAME_NOTIFY", true)]
public class SCJoinGameNotify : MessageIn
{
    public SCJoinGameNotify()
    {
    }

    public TableInfo tableInfo { get; set; }
    public PlayerInfo playerInfo { get; set; }

    private static string TAG = typeof(SCJoinGameNotify).Name;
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

[Message("SC_LEAVE_GAME", true)]
public class SCLeaveGame : MessageIn
{
    public SCLeaveGame()
    {
    }

    public TableInfo tableInfo { get; set; }

    private static string TAG = typeof(SCJoinGame).Name;

    public override void Execute()
    {
        try
        {}
        catch (Exception e)
        {
            AppUtils.Error(e);
        }
    }
   
}

[Message("SC_LEAVE_GAME_NOTIFY", true)]
public class SCLeaveGameNotify : MessageIn
{
    public SCLeaveGameNotify()
    {
    }

    public TableInfo tableInfo { get; set; }
    public int userId { get; set; }

    private static string TAG = typeof(SCLeaveGameNotify).Name;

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

[Message("SC_STATE_NOTIFY", true)]
public class SCStateNotify : MessageIn
{
    public SCStateNotify()
    {
    }

    public TableInfo tableInfo { get; set; }
    public int state { get; set; }
    public long time { get; set; }

    private static string TAG = typeof(SCJoinGame).Name;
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
