/// <summary>
/// The scenes, loaded by name.
/// </summary>
public enum EScene
{
	Splash,
	Login,
	Home
}
