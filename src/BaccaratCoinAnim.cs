/// <summary>
/// Plain data holder pairing a user id, a coin amount and a gate number.
/// </summary>
public class BaccaratCoinAnim
{
    public BaccaratCoinAnim()
    {
    }

    public int userId { get; set; }
    public long coin { get; set; }
    public int gate { get; set; }
}
