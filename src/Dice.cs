using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One die of the sic bo bowl. faces holds the six face sprites, from one to six.
/// </summary>
public class Dice : MonoBehaviour
{
	public Sprite[] faces;

	/// <summary>
	/// face runs from 0 (a one) to 5 (a six).
	/// </summary>
	public void SetDice(int face)
	{
		GetComponent<Image>().sprite = faces[face];
	}
}
