/// <summary>
/// A view that shows its dialog data.
/// </summary>
public interface IDialogView<T>
{
	void ShowDialog(T data);
}
