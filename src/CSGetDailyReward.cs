/// <summary>
/// Message tagged CS_GET_DAILY_REWARD with no fields; the tag alone identifies it.
/// </summary>
[MessageAttribute("CS_GET_DAILY_REWARD", true)]
public class CSGetDailyReward : MessageOut
{
}
