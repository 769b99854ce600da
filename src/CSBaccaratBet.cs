/// <summary>
/// MessageOut tagged CS_BCR_BET, carrying the table, a coin amount and an int gate.
/// </summary>
[Message("CS_BCR_BET", true)]
public class CSBaccaratBet : MessageOut
{
    public CSBaccaratBet()
    {
    }

    public TableInfo tableInfo { get; set; }
    public long coin { get; set; }
    public int gate { get; set; }
}
