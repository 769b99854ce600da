/// <summary>
/// Inbox message with an id, title, content, an int read flag and a long created value.
/// </summary>
public class InboxInfo {
    public InboxInfo() {
    }

    public int inboxId { get; set; }

    public string title { get; set; }

    public string content { get; set; }

    public int read { get; set; }

    public long created { get; set; }
    
}
