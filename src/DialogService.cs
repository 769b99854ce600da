using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens every pop-up. A dialog that is not "show always" waits while another such dialog is open,
/// and is shown when that one closes (through data.OnDestroy, which Close calls).
/// </summary>
public class DialogService : Singleton<DialogService>
{
	private AbstractDialogData current;
	private readonly Queue<AbstractDialogData> waiting = new Queue<AbstractDialogData>();
	private LoadingPrefab loading;

	public void ShowDialog(AbstractDialogData d)
	{
		d.OnDestroy = () => OnDialogDestroy(d);
		if (!d.IsShowAlway()) {
			if (current != null) {
				waiting.Enqueue(d);
				return;
			}
			current = d;
		}
		if (d.IsPlaySound()) {
			SoundManager.Instance.PlaySound(SoundManager.Sound.POPUP);
		}
		d.ShowDialog();
	}

	private void OnDialogDestroy(AbstractDialogData d)
	{
		if (d == current) {
			current = null;
			if (waiting.Count > 0) {
				ShowDialog(waiting.Dequeue());
			}
		}
	}

	public void ShowLoading()
	{
		ShowDialog(new Loading());
		loading = LoadingPrefab.Instance;
	}

	/// <summary>
	/// Stops the loading shown, if any; it never makes one.
	/// </summary>
	public void HideLoading()
	{
		if (loading != null) {
			loading.Stop();
			loading = null;
		}
	}

	public void ShowNotify(string msg)
	{
		ShowDialog(new DialogNotify(msg));
	}
}
