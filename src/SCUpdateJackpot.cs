/*
 * Incoming jackpot amount update with a time value; its attribute passes false as a second
 * argument.
 */
using UnityEngine;

[Message(OptCode.SC_UPDATE_JACKPOT,false)]
public class SCUpdateJackpot : MessageIn {

	public SCUpdateJackpot() {
	}

	public JackpotInfo jackpotInfo { get; set; }

	public float time { get; set; }
}
