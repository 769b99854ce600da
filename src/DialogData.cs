/*
 * Defines the data objects for each dialog, toast, loading indicator and in-game panel, and lets
 * each object open its own view. Every subclass of AbstractDialogData carries the values its view
 * needs and overrides ShowDialog to pass itself to the singleton Instance of one matching prefab
 * class, so the data type alone decides which view appears. IsShowAlway and IsPlaySound are
 * virtual flags, defaulting to true and false, that subclasses override. Callers set
 * ButtonCallback, an Action<int?>, and compare its argument with the ACTION_* constants.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using com.tot.game;
using DG.Tweening;

/// <summary>
/// ShowDialog is the one member a subclass must write; the protected constructor sets nothing, so
/// ButtonCallback and OnDestroy stay null until something assigns them.
/// </summary>
public abstract class AbstractDialogData : IAbstractDialogData

{
	/// <summary>
	/// Receives the chosen action as int?; in the shown callers a null argument never equals
	/// ACTION_OK, so it is handled like cancel.
	/// </summary>
	public Action<int?> ButtonCallback { get; set; }
	public Action OnDestroy { get; set; }

	/// <summary>
	/// Defaults to true; LevelUp, BonusGame, DialogFeature, DialogPiggy and DialogEvent override it
	/// to return false, and the other subclasses keep or restate true.
	/// </summary>
	public virtual bool IsShowAlway()
	{
		return true;
	}

	/// <summary>
	/// Defaults to false; DialogNotify, DialogConfirm, every other Dialog* class, EmojiView and
	/// GameMenu override it to true, while Toast, Loading, LevelUp, BonusGame, RewardData,
	/// MiniGameButton, VideoButton and MiniGame keep false.
	/// </summary>
	public virtual bool IsPlaySound()
	{
		return false;
	}

	public abstract void ShowDialog();
	protected AbstractDialogData() { }
}

/// <summary>
/// Message data for ToastView; type is SHORT or LONG, and parent is an optional Transform passed
/// along with the rest of the object.
/// </summary>
public class Toast : AbstractDialogData
{
	public const int SHORT = 1;
	public const int LONG = 2;
	public string content;
	public int type;
	public Transform parent;
	/// <summary>
	/// With one argument, C# overload resolution prefers this constructor over the one with
	/// optional parameters, so new Toast("x") gets SHORT, not LONG.
	/// </summary>
	public Toast(string content)
	{
		this.content = content;
		this.type = SHORT;
	}

	/// <summary>
	/// Two positional arguments also bind here rather than to the optional-parameter constructor,
	/// so parent stays null.
	/// </summary>
	public Toast(string content, int type)
	{
		this.content = content;
		this.type = type;
	}

	/// <summary>
	/// Needed only when a parent is passed, positionally or by name; e.g. new Toast(msg, parent:
	/// panel) gets the LONG default, while calls without parent bind to the constructors above.
	/// </summary>
	public Toast(string content, int type = LONG, Transform parent = null)
	{
		this.content = content;
		this.type = type;
		this.parent = parent;
	}

	public override void ShowDialog()
	{
		ToastView.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return true;
	}
}

public class Loading : AbstractDialogData
{
	public Loading()
	{
	}

	public override void ShowDialog()
	{
		LoadingPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return true;
	}

}

public class DialogNotify : AbstractDialogData
{
	public string content;

	/// <summary>
	/// Keeps content exactly as given, null included, and stores the callback.
	/// </summary>
	public DialogNotify(string content, Action<int?> callback)
	{
		this.content = content;
		ButtonCallback = callback;
	}

	/// <summary>
	/// Swaps a null content for "Error", so a server message such as SCEnterGiftCode.msg that
	/// arrives null still shows text; the callback constructor above does not do this.
	/// </summary>
	public DialogNotify(string content)
	{
		if (content == null)
		{
			content = "Error";
		}
		this.content = content;
	}

	public override void ShowDialog()
	{
		DialogNotifyPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return true;
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

public class DialogConfirm : AbstractDialogData
{
	/// <summary>
	/// Passed to ButtonCallback; callers compare against ACTION_OK to act only on ok.
	/// </summary>
	public const int ACTION_CANCEL = 0;
	public const int ACTION_OK = 1;
	public string content;

	/// <summary>
	/// Use this form when the answer matters; the one-argument constructor leaves ButtonCallback
	/// null.
	/// </summary>
	public DialogConfirm(string content, Action<int?> callback)
	{
		this.content = content;
		ButtonCallback = callback;
	}

	public DialogConfirm(string content)
	{
		this.content = content;
	}

	public override void ShowDialog()
	{
		DialogConfirmPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return true;
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

public class LevelUp : AbstractDialogData
{

	public string content;
	public long coin;
	public LevelUp(string content, long coin)
	{
		this.content = content;
		this.coin = coin;
	}

	public override void ShowDialog()
	{
		LevelUpPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return false;
	}
}


/// <summary>
/// Holds a bonus value and a callback; its ACTION_* pair matches DialogConfirm's, 0 for cancel and
/// 1 for ok.
/// </summary>
public class BonusGame : AbstractDialogData
{
	public const int ACTION_CANCEL = 0;
	public const int ACTION_OK = 1;
	public int bonus;

	public BonusGame(int bonus, Action<int?> callback)
	{
		this.bonus = bonus;
		ButtonCallback = callback;
	}

	public override void ShowDialog()
	{
		BonusGamePrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return false;
	}
}

/// <summary>
/// DialogPiggyPrefab opens one of these with the coin amount from a successful piggy-bank break.
/// </summary>
public class RewardData : AbstractDialogData
{
	public string content;
	public long coin;

	public RewardData(string content, long coin)
	{
		this.content = content;
		this.coin = coin;
	}

	public override void ShowDialog()
	{
		RewardPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return true;
	}
}
/// <summary>
/// Carries only a callback; IsShowAlway is inherited as true and the ACTION_* values are the same
/// 0/1 pair as DialogConfirm.
/// </summary>
public class DialogChangeServer : AbstractDialogData
{
	public const int ACTION_CANCEL = 0;
	public const int ACTION_OK = 1;

	public DialogChangeServer(Action<int?> callback)
	{
		ButtonCallback = callback;
	}

	public override void ShowDialog()
	{
		DialogChangeServerPrefab.Instance.ShowDialog(this);
	}

	public override bool IsPlaySound()
	{
		return true;
	}

}
public class DialogGiftCode : AbstractDialogData
{
	public DialogGiftCode()
	{
	}

	public override void ShowDialog()
	{
		DialogGiftCodePrefab.Instance.ShowDialog(this);
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

public class DialogEditEmail : AbstractDialogData
{
	public DialogEditEmail()
	{
	}

	public override void ShowDialog()
	{
		DialogEditEmailPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return true;
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

public class DialogEditName : AbstractDialogData
{
	public DialogEditName()
	{
	}

	public override void ShowDialog()
	{
		DialogEditNamePrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return true;
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

public class DialogGuild : AbstractDialogData
{
	/// <summary>
	/// Picks which GuildTab toggle DialogGuildPrefab turns on when it builds one tab per GameId.
	/// </summary>
	public GameId gameId;
	public DialogGuild(GameId gameId)
	{
		this.gameId = gameId;
	}

	public override void ShowDialog()
	{
		DialogGuildPrefab.Instance.ShowDialog(this);
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

public class DialogMail : AbstractDialogData
{
	public DialogMail()
	{
	}

	public override void ShowDialog()
	{
		DialogMailPrefab.Instance.ShowDialog(this);
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

public class DialogMailDetail : AbstractDialogData
{
	/// <summary>
	/// DialogMailDetailPrefab reads title, created, content and inboxId from this object.
	/// </summary>
	public InboxInfo inboxInfo;
	public DialogMailDetail(InboxInfo inboxInfo)
	{
		this.inboxInfo = inboxInfo;
	}

	public override void ShowDialog()
	{
		DialogMailDetailPrefab.Instance.ShowDialog(this);
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

/// <summary>
/// Carries a TableInfo and a Vector2 position for EmojiViewPrefab; GameMenu below carries the same
/// pair for its own prefab.
/// </summary>
public class EmojiView : AbstractDialogData
{
	public TableInfo tableInfo;
	public Vector2 pos;
	public EmojiView(TableInfo tableInfo, Vector2 pos)
	{
		this.tableInfo = tableInfo;
		this.pos = pos;
	}

	public override void ShowDialog()
	{
		EmojiViewPrefab.Instance.ShowDialog(this);
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}


public class GameMenu : AbstractDialogData
{
	public TableInfo tableInfo;
	public Vector2 pos;
	public GameMenu(TableInfo tableInfo, Vector2 pos)
	{
		this.tableInfo = tableInfo;
		this.pos = pos;
	}

	public override void ShowDialog()
	{
		GameMenuPrefab.Instance.ShowDialog(this);
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

public class DialogSetting : AbstractDialogData
{
	public DialogSetting()
	{
	}

	public override void ShowDialog()
	{
		DialogSettingPrefab.Instance.ShowDialog(this);
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

public class DialogFeature : AbstractDialogData
{
	public const int TAB_PROFILE = 0;
	public const int TAB_CHANGE_PASS = 1;
	public const int TAB_IAP = 2;
	public const int TAB_CARD_TOP_UP = 3;
	public const int TAB_HISTORY = 4;
	public const int TAB_DAILY_REWARD = 5;
	public int tab { get; set; }
	public DialogFeature(int tab)
	{
		this.tab = tab;
	}

	public override void ShowDialog()
	{
		DialogFeaturePrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return false;
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

/// <summary>
/// TAB_* values double as indexes into DialogHistoryPrefab.tabButtons and as the type sent in
/// CSGetHistory; e.g. TAB_FREE_COIN (2) highlights the third button and requests type 2.
/// </summary>
public class DialogHistory : AbstractDialogData
{
	public const int TAB_PLAY_GAME = 0;
	public const int TAB_TOPUP = 1;
	public const int TAB_FREE_COIN = 2;
	public int tab { get; set; }

	public DialogHistory(int tab)
	{
		this.tab = tab;
	}

	public override void ShowDialog()
	{
		DialogHistoryPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return true;
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

public class DialogTopRank : AbstractDialogData
{
	public const int TAB_COIN = 0;
	public const int TAB_LEVEL = 1;
	public int tab { get; set; }

	public DialogTopRank(int tab)
	{
		this.tab = tab;
	}

	public override void ShowDialog()
	{
		DialogTopRankPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return true;
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}

public class DialogPiggy : AbstractDialogData
{
	public DialogPiggy()
	{
	}

	public override void ShowDialog()
	{
		DialogPiggyPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return false;
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}
public class DialogEvent : AbstractDialogData
{
	public DialogEvent()
	{
	}

	public override void ShowDialog()
	{
		DialogEventPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return false;
	}

	public override bool IsPlaySound()
	{
		return true;
	}
}
public class MiniGameButton : AbstractDialogData
{
	public MiniGameButton()
	{
	}

	public override void ShowDialog()
	{
		MiniGameButtonPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return true;
	}
}

public class VideoButton : AbstractDialogData
{
	public VideoButton()
	{
	}

	public override void ShowDialog()
	{
		VideoButtonPrefab.Instance.ShowDialog(this);
	}

	public override bool IsShowAlway()
	{
		return true;
	}
}

public class MiniGame : AbstractDialogData
{
	/// <summary>
	/// Only MINI_SICBO and WHEEL open anything; any other id makes ShowDialog do nothing.
	/// </summary>
	private int gameId;
	public MiniGame(int gameId)
	{
		this.gameId = gameId;
	}

	public override void ShowDialog()
	{
		// gameId is compared with GameId values cast to int, so callers pass (int)GameId.X; e.g.
		// (int)GameId.WHEEL opens WheelPrefab.
		switch (gameId)
		{
			case (int)GameId.MINI_SICBO:
				MiniSicboPrefab.Instance.ShowDialog(this);
				break;
			case (int)GameId.WHEEL:
				WheelPrefab.Instance.ShowDialog(this);
				break;

		}
	}

	public override bool IsShowAlway()
	{
		return true;
	}
}
