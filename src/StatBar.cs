using UnityEngine;

/// <summary>
/// A bar on screen showing a fraction.
/// </summary>
public class StatBar : MonoBehaviour
{
	public float fillAmount = 1f;
}
