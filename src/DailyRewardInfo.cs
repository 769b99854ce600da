/// <summary>
/// One day's reward entry: a day number, a coin amount and a state from the STATE_* codes 0 to 2.
/// </summary>
public class DailyRewardInfo {

	public const int STATE_CLAMPED = 0;

	public const int STATE_CLAMP_ABLE = 1;

	public const int STATE_DISABLE = 2;

	public DailyRewardInfo() {
	}

	public int day { get; set; }

	public long coin { get; set; }

	public int state { get; set; }

}
