/// <summary>
/// The button codes a dialog's ButtonCallback receives.
/// </summary>
public static class DialogResult
{
	public const int CANCEL = 0;
	public const int OK = 1;
}
