/// <summary>
/// Table states (BaccaratConfig.State has the same numbers) and the texts shown to the player. The
/// table toasts are in English, as SicboController's own.
/// </summary>
public static class Constant
{
	public const int WAITING_NEW_ROUND_STATE = 0;
	public const int BETTING_STATE = 1;
	public const int DEALING_CARD_STATE = 2;
	public const int RESULT_STATE = 3;

	public const string WAIT_FOR_NEW_ROUND = "WAIT FOR NEXT GAME";
	public const string PLACE_YOUR_BET = "PLACE YOUR BET";
	public const string SHOW_RESULT = "SHOW RESULT";
	public const string ADDITIONAL_PLAYER_CARD = "PLAYER DRAWS ONE MORE CARD";
	public const string ADDITIONAL_BANKER_CARD = "BANKER DRAWS ONE MORE CARD";

	public const string TOP_UP_SUCCESS = "Nạp thẻ thành công";
	public const string TOP_UP_INPUT_ERROR = "Vui lòng nhập đủ số seri và mã thẻ";
	public const string PURCHASE_ERROR = "Giao dịch không thành công";
	/// <summary>
	/// {0} is the price in dollars.
	/// </summary>
	public const string BREAK_PIGGY_WITH = "Đập lợn với giá ${0}";
}
