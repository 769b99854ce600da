/// <summary>
/// Incoming paged history list: type, page, pageSize, pageCount and the HistoryInfo rows of that
/// page.
/// </summary>
[Message(OptCode.SC_GET_HISTORY)]
public class SCGetHistory : MessageIn {

	public SCGetHistory() {
	}

	public int type { get; set; }

	public int page { get; set; }

	public int pageSize { get; set; }

	public int pageCount { get; set; }

	public HistoryInfo[] historyInfos { get; set; }
}
