/// <summary>
/// Message tagged CS_CLAMP_REWARD with an integer action, next to three ACTION_CLAMP constants
/// numbered 0 to 2.
/// </summary>
[MessageAttribute("CS_CLAMP_REWARD", true)]
public class CSClampReward : MessageOut
{
    public const int ACTION_CLAMP_DAILY_REWARD = 0;
    public const int ACTION_CLAMP_FREE_COIN_IN = 1;
    public const int ACTION_CLAMP_VIDEO_REWARD = 2;

    public int action { get; set; }

}
