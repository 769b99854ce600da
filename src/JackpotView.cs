/*
 * Jackpot counter for one game and bet: jackpotId records which jackpot this view follows. The
 * server is told to join when one is chosen, and to leave when it is replaced or the view is
 * destroyed. Server updates and join replies change the shown amount only when their game id and
 * bet match jackpotId, so views following other jackpots ignore them.
 */
using UnityEngine;
using UnityEngine.UI;

using EasyMobile;

public class JackpotView : BaseController
{
    public CoinSmoothChange textJackpot;
	/// <summary>
	/// Null until a jackpot is set; each send and update check treats null as following nothing.
	/// </summary>
	private JackpotId jackpotId;

    public override void OnDestroy()
    {
        base.OnDestroy();

        if (jackpotId != null)
        {
            SendLeaveJackpot(jackpotId.gameId, jackpotId.bet);
        }
    }

	public void InitJackpot(JackpotInfo jackpotInfo)
    {
        InitJackpot(jackpotInfo.jackpotId);
        textJackpot.SetNumber(jackpotInfo.coin, 1f);
    }

	public void InitJackpot(JackpotId jackpotId)
    {
        this.jackpotId = jackpotId;
    }

    public void InitAndSendJackpot(int gameId, long bet)
    {
        // Leaving the old jackpot before joining the new one keeps this view joined to one jackpot
        // at a time.
        if (jackpotId != null)
        {
            SendLeaveJackpot(jackpotId.gameId, jackpotId.bet);
        }

        jackpotId = new JackpotId();
        jackpotId.gameId = gameId;
        jackpotId.bet = bet;
        InitJackpot(jackpotId);

        SendJoinJackpot(gameId, bet);

    }

	protected void SendJoinJackpot(int gameId, long bet)
    {
        CSJoinJackpot cSJoinJackpot = new CSJoinJackpot();
        cSJoinJackpot.gameId = gameId;
        cSJoinJackpot.bet = bet;
        SendMessage(cSJoinJackpot);
    }

	protected void SendLeaveJackpot(int gameId, long bet)
    {
        CSLeaveJackpot cSLeaveJackpot = new CSLeaveJackpot();
        cSLeaveJackpot.gameId = gameId;
        cSLeaveJackpot.bet = bet;
        SendMessage(cSLeaveJackpot);
    }

    [Message("SC_UPDATE_JACKPOT", true)]
	public void OnSCUpdateJackpot(SCUpdateJackpot sCUpdateJackpot)
    {
        if (jackpotId != null && jackpotId.gameId == sCUpdateJackpot.jackpotInfo.jackpotId.gameId && jackpotId.bet == sCUpdateJackpot.jackpotInfo.jackpotId.bet)
        {
            // A time of zero or less falls back to 5 as the animation time; for example, time 0
            // animates over 5.
            textJackpot.SetNumber(sCUpdateJackpot.jackpotInfo.coin, sCUpdateJackpot.time > 0 ? sCUpdateJackpot.time : 5);
        }
    }

    [Message("SC_JOIN_JACKPOT", true)]
    public void OnSCJoinJackpot(SCJoinJackpot sCJoinJackpot)
    {
        if (sCJoinJackpot.IsSuccess())
        {
            if(jackpotId != null && sCJoinJackpot.gameId == jackpotId.gameId && sCJoinJackpot.bet == jackpotId.bet) {
                if (sCJoinJackpot.jackpotInfos != null && sCJoinJackpot.jackpotInfos.Length > 0) 
                {
                    InitJackpot(sCJoinJackpot.jackpotInfos [0]);
                }
            }
        }
    }
}
