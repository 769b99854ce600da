/// <summary>
/// The push token; null, as there is no push service here.
/// </summary>
public class FireBaseHandler
{
	public static string firebaseToken;
}
