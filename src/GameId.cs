/// <summary>
/// The server's game ids; one guide tab each.
/// </summary>
public enum GameId
{
	MINI_SICBO = 1,
	BACCARAT = 2,
	ROULETTE = 3,
	WHEEL = 4,
	SICBO = 5,
	SLOT = 6
}
