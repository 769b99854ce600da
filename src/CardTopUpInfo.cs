/// <summary>
/// Groups a telco code and name with an array of long amounts.
/// </summary>
public class CardTopUpInfo
{
    public string telcoCode { get; set; }
    public string telcoName { get; set; }
    public long[] amounts { get; set; }
}
