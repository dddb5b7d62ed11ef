using UnityEngine;

/// <summary>
/// A creature: its side (creatures of another side are prey or enemies), its body parts and its
/// abilities, which sit on it or on its children.
/// </summary>
public class Animal : MonoBehaviour
{
	private void Awake()
	{
		if (this.animator == null)
		{
			this.animator = base.GetComponentInChildren<Animator>(true);
		}
		if (this.rb == null)
		{
			this.rb = base.GetComponent<Rigidbody>();
		}
		if (this.audioSource == null)
		{
			this.audioSource = base.GetComponent<AudioSource>();
		}
	}

	public T GetAbility<T>() where T : Ability
	{
		return base.GetComponentInChildren<T>(true);
	}

	public int side;

	public Animator animator;

	public Rigidbody rb;

	public AudioSource audioSource;

	public GameObject mapMark;
}
