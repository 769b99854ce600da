/*
 * Spinner dialog: every frame the loading image turns around its Z axis, and Stop closes the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;


[Prefab(name = "Prefabs/View/Loading/LoadingPrefab", siblingIndex = 100)]
public class LoadingPrefab : BaseDialog<Loading, LoadingPrefab>
{
    public GameObject imageLoading;
    private float rotateSpeed = 360f;
    private static string TAG = typeof(LoadingPrefab).Name;

    protected override void Init()
    {
    }

	void Update()
	{
		Rotate ();
	}

	void Rotate()
    {
        // Scaling by Time.deltaTime gives one full turn per second at any frame rate.
        imageLoading.transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
    }

    public void Stop()
    {
        Close();
    }
}
