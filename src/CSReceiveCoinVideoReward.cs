/// <summary>
/// Outgoing message with no fields; sending it under its code is the whole request.
/// </summary>
[Message(OptCode.CS_RECEIVE_COIN_VIDEO_REWARD)]
public class CSReceiveCoinVideoReward : MessageOut {

	public CSReceiveCoinVideoReward() {
	}
}
