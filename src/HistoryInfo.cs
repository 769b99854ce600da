/// <summary>
/// One history row: coin, balance, a des string and a long created value.
/// </summary>
public class HistoryInfo 
{
    public long coin { get; set; }
    public long balance { get; set; }
    public string des { get; set; }
    public long created { get; set; }
}
