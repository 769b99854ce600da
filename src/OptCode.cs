/// <summary>
/// Wire ids of the messages; each value is its own name.
/// </summary>
public class OptCode
{
	/// <summary>
	/// Each id is a const, so the compiler copies its text into every place that reads it; after a
	/// value changes, every assembly that uses it has to be rebuilt. Being constants, the ids can
	/// also serve as attribute arguments, such as those of [Message].
	/// </summary>
	public const string CS_READ_INBOX = "CS_READ_INBOX";
	public const string CS_RECEIVE_COIN_VIDEO_REWARD = "CS_RECEIVE_COIN_VIDEO_REWARD";
	public const string CS_REGISTER = "CS_REGISTER";
	public const string CS_REGISTER_GCM = "CS_REGISTER_GCM";
	public const string CS_RESET_PASS = "CS_RESET_PASS";
	public const string CS_TOPUP = "CS_TOPUP";
	public const string CS_UPDATE_INFO = "CS_UPDATE_INFO";
	public const string CS_UPDATE_SETTING = "CS_UPDATE_SETTING";
	public const string CS_VALIDATE_INAPP = "CS_VALIDATE_INAPP";
	/// <summary>
	/// The SC_ ids start here, kept in ordinal order of their names like the CS_ ones above. Seven
	/// of them (READ_INBOX, REGISTER, RESET_PASS, TOPUP, UPDATE_INFO, UPDATE_SETTING,
	/// VALIDATE_INAPP) share their suffix with a CS_ id.
	/// </summary>
	public const string SC_BREAK_PIGGY_BANK = "SC_BREAK_PIGGY_BANK";
	public const string SC_CHAT2 = "SC_CHAT2";
	public const string SC_CHAT_NOTIFY2 = "SC_CHAT_NOTIFY2";
	public const string SC_CLAMP_REWARD = "SC_CLAMP_REWARD";
	public const string SC_DELETE_INBOX = "SC_DELETE_INBOX";
	public const string SC_ENTER_GIFT_CODE = "SC_ENTER_GIFT_CODE";
	public const string SC_EXPLOSIVE_JACKPOT = "SC_EXPLOSIVE_JACKPOT";
	public const string SC_FORGOT_PASS = "SC_FORGOT_PASS";
	public const string SC_FREE_COIN_IN = "SC_FREE_COIN_IN";
	public const string SC_FREE_SPIN = "SC_FREE_SPIN";
	public const string SC_GET_DAILY_REWARD = "SC_GET_DAILY_REWARD";
	public const string SC_GET_HISTORY = "SC_GET_HISTORY";
	public const string SC_GET_LIST_AVATAR_DEF = "SC_GET_LIST_AVATAR_DEF";
	public const string SC_GET_LIST_CARD_AVALIABLE = "SC_GET_LIST_CARD_AVALIABLE";
	public const string SC_GET_LIST_CHAT = "SC_GET_LIST_CHAT";
	public const string SC_GET_LIST_INAPP = "SC_GET_LIST_INAPP";
	public const string SC_GET_LIST_INBOX = "SC_GET_LIST_INBOX";
	public const string SC_GET_PIGGY_BANK = "SC_GET_PIGGY_BANK";
	public const string SC_GET_TOP_RANK = "SC_GET_TOP_RANK";
	public const string SC_INIT_SESSION = "SC_INIT_SESSION";
	public const string SC_JOIN_JACKPOT = "SC_JOIN_JACKPOT";
	public const string SC_LIST_EVENT = "SC_LIST_EVENT";
	public const string SC_LOGIN = "SC_LOGIN";
	public const string SC_LOGOUT = "SC_LOGOUT";
	public const string SC_READ_INBOX = "SC_READ_INBOX";
	public const string SC_REGISTER = "SC_REGISTER";
	public const string SC_RESET_PASS = "SC_RESET_PASS";
	public const string SC_SHOW_CONFIRM = "SC_SHOW_CONFIRM";
	public const string SC_SHOW_DAILY_REWARD = "SC_SHOW_DAILY_REWARD";
	/// <summary>
	/// The wheel's session, spin and result ids (SC_WHEEL_SESSION, SC_WHEEL_SPIN, SC_WHEEL_RES) and
	/// the slot's SC_SLOT_SESSION and SC_SLOT_SET_LINES have no constant in this class. Their
	/// [Message] attributes write them as string literals, so a change here does not reach those
	/// handlers.
	/// </summary>
	public const string SC_SHOW_DAILY_SPIN = "SC_SHOW_DAILY_SPIN";
	public const string SC_SHOW_NOTIFY = "SC_SHOW_NOTIFY";
	public const string SC_TOPUP = "SC_TOPUP";
	public const string SC_UNREAD = "SC_UNREAD";
	public const string SC_UPDATE_COIN = "SC_UPDATE_COIN";
	public const string SC_UPDATE_EXP = "SC_UPDATE_EXP";
	public const string SC_UPDATE_INFO = "SC_UPDATE_INFO";
	public const string SC_UPDATE_JACKPOT = "SC_UPDATE_JACKPOT";
	public const string SC_UPDATE_LEVEL = "SC_UPDATE_LEVEL";
	public const string SC_UPDATE_SETTING = "SC_UPDATE_SETTING";
	public const string SC_VALIDATE_INAPP = "SC_VALIDATE_INAPP";
	public const string SC_VIDEO_REWARD = "SC_VIDEO_REWARD";
}
