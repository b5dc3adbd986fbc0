/*
 * Shows its static score as zero-padded three-digit GUI text, refreshed every frame, e.g. 7 as
 * 007.
 */
using UnityEngine;

[System.Serializable]
public class ScoreCounter : MonoBehaviour
{

	[System.NonSerialized]
	public static int score;

	public virtual void start ()
	{
		score = 0;
		guiText.text = score.ToString ("D3");
	}

	public virtual void Update ()
	{
		guiText.text = score.ToString ("D3");
	}
}
