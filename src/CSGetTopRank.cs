/// <summary>
/// Paged top-rank request tagged CS_GET_TOP_RANK, with type beside TYPE_COIN (0) and TYPE_LEVEL
/// (1), plus a nearMe integer.
/// </summary>
[MessageAttribute("CS_GET_TOP_RANK", true)]
public class CSGetTopRank : MessageOut
{
    public const int TYPE_COIN= 0;
    public const int TYPE_LEVEL = 1;
    public int type { get; set; }
    public int page { get; set; }
    public int pageSize { get; set; }
    public int nearMe { get; set; }
}
