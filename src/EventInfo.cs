/// <summary>
/// Event entry with a title, content, image, url and an int action code; SCListEvent stores an
/// array of these on GameManager.
/// </summary>
public class EventInfo {

	public const int ACTION_OPEN_URL = 0;

	public const int ACTION_OPEN_TOPUP = 1;

	public EventInfo() {
	}

	public int eventId { get; set; }

	public string title { get; set; }

	public string content { get; set; }

	public string url { get; set; }

	public string img { get; set; }

	public int action { get; set; }
}
