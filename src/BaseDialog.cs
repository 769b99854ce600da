using UnityEngine;

/// <summary>
/// A pop-up opened from its data: ShowDialog runs Prepare on every show and Init once. Close reports
/// to data.OnDestroy (DialogService's hook) and destroys it; data stays readable.
/// </summary>
public abstract class BaseDialog<T, R> : SingletonPrefab<R>, IDialogView<T> where T : AbstractDialogData where R : BaseDialog<T, R>
{
	protected T data;
	public GameObject dialog;
	private bool inited;

	protected abstract void Init();

	protected virtual void Prepare()
	{
	}

	public virtual void ShowDialog(T data)
	{
		this.data = data;
		Prepare();
		if (!inited) {
			inited = true;
			Init();
		}
	}

	public void Close()
	{
		// Forgotten at once, so a dialog shown again in the same frame gets a new instance.
		if (instance == this) {
			instance = null;
		}
		Destroy(gameObject);
		if (data != null && data.OnDestroy != null) {
			data.OnDestroy();
		}
	}
}
