/// <summary>
/// Pairs a long card amount with a long coin value.
/// </summary>
public class CardValueInfo
{
    public long amount { get; set; }
    public long coin { get; set; }	
}
