/// <summary>
/// Constants for mini sicbo: game id, round states, the two gates and statistic size.
/// </summary>
public class MiniSicboConfig
{
	public const int ID = 1;

	/// <summary>
	/// Indexed by the State values 0 to 3, so the two must stay in the same order.
	/// </summary>
	public static string[] STATE_TEXTS = new string[] { "WAITING NEW ROUND", "BETTING", "DICE", "RESULT" };

	public const int STATISTIC_SIZE = 20;

	public const int GATE_COUNT = 2;

	public class State
	{
		public const int WAITING_NEW_ROUND = 0;
		public const int BET = 1;
		public const int DICE = 2;
		public const int RESULT = 3;
	}

	public class Gate
	{
		public const int BIG = 0;
		public const int SMALL = 1;
	}

	public class GateName
	{
		public const string BIG = "BIG";
		public const string SMALL = "SMALL";
	}
}
