using System.Collections;
using UnityEngine;

/// <summary>
/// The screen's overlay: its fade colour moves to a colour over a time.
/// </summary>
public class UIController : MonoBehaviour
{
	private void Awake()
	{
		UIController.Instance = this;
	}

	public void FadeTo(Color color, float time)
	{
		if (this.fade != null)
		{
			base.StopCoroutine(this.fade);
		}
		this.fade = base.StartCoroutine(this.Fade(color, time));
	}

	private IEnumerator Fade(Color color, float time)
	{
		Color from = this.fadeColor;
		for (float t = 0f; t < time; t += Time.deltaTime)
		{
			this.fadeColor = Color.Lerp(from, color, t / time);
			yield return null;
		}
		this.fadeColor = color;
		this.fade = null;
	}

	public static UIController Instance;

	public Color fadeColor = new Color(0f, 0f, 0f, 0f);

	private Coroutine fade;
}
