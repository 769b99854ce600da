/*
 * Session-start message tagged CS_INIT_SESSION, carrying platform, app and device details.
 */
using UnityEngine;

[MessageAttribute("CS_INIT_SESSION", true)]
public class CSInitSession : MessageOut
{
    public string sessionId { get; set; }
    public int platform { get; set; }
    public string platformVersion { get; set; }
    /// <summary>
    /// Has no setter, and each read returns Unity's SystemInfo.deviceUniqueIdentifier.
    /// </summary>
    public string deviceId { get { return SystemInfo.deviceUniqueIdentifier; } }
    public string deviceName { get; set; }
    public int appId { get; set; }
    public int appVersion { get; set; }
}
