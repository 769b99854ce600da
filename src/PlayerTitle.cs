/// <summary>
/// The badge of the side a player bet on.
/// </summary>
public enum PlayerTitle
{
	none,
	gate_player,
	gate_tie,
	gate_banker
}
