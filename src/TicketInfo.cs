/// <summary>
/// Serializable pair of a ticket id and an int value.
/// </summary>
[System.Serializable]
public class TicketInfo {

	public TicketInfo() {
	}

    public int id { get; set; }

	public int value { get; set; }
}
