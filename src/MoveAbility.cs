/*
 * Moves and animates an animal from moveDirection. Act scales backward input, limits its length,
 * then sets the rigidbody's horizontal velocity, turns about the vertical axis and drives animator
 * floats. FixedUpdate tilts the body toward the ground normal found by raycasts, Update plays or
 * pauses the move sound from measured speed, and deactivation resets the model's local pose.
 */
using System;
using UnityEngine;

public class MoveAbility : PassiveAbility
{
	protected virtual void FixedUpdate()
	{
		if (this.rotateToGround)
		{
			// The ray starts 0.2 units above the body along its up axis and looks 10 units the
			// other way. If it misses, it is turned straight down with a 100-unit reach.
			Ray ray = new Ray(base.animal.transform.position + base.animal.transform.up * 0.2f, -base.animal.transform.up);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 10f, this.layerMask, QueryTriggerInteraction.Ignore))
			{
				// Both axes ease toward the surface at a rate of 8 times deltaTime per step rather
				// than snapping.
				Vector3 up = Vector3.Lerp(base.animal.transform.up, hit.normal, Time.deltaTime * 8f);
				Vector3 forward = Vector3.Lerp(base.animal.transform.forward, Vector3.Cross(base.animal.transform.right, hit.normal), Time.deltaTime * 8f);
				// Limits how steeply the body may face upward; with the default 0.6 a steeper
				// forward vector is flattened to y = 0.6.
				if (forward.y > this.maxUpCoefficient)
				{
					forward.y = this.maxUpCoefficient;
				}
				base.animal.transform.LookAt(base.animal.transform.position + forward, up);
				base.animal.transform.eulerAngles = base.animal.transform.eulerAngles.XY();
			}
			else
			{
				ray.direction = Vector3.down;
				if (Physics.Raycast(ray, out hit, 100f, this.layerMask, QueryTriggerInteraction.Ignore))
				{
					Vector3 up = Vector3.Lerp(base.animal.transform.up, hit.normal, Time.deltaTime * 8f);
					Vector3 forward = Vector3.Lerp(base.animal.transform.forward, Vector3.Cross(base.animal.transform.right, hit.normal), Time.deltaTime * 8f);
					if (forward.y > this.maxUpCoefficient)
					{
						forward.y = this.maxUpCoefficient;
					}
					base.animal.transform.LookAt(base.animal.transform.position + forward, up);
					base.animal.transform.eulerAngles = base.animal.transform.eulerAngles.XY();
				}
			}
		}
	}

	protected virtual void Update()
	{
		if (this.moveSound != null)
		{
			// Speed is distance since the last frame over refreshTime. The sound starts above 0.8
			// and pauses below 0.3; in between it keeps its current state.
			this.velocity = Vector3.Distance(this.lastPosition, base.animal.transform.position) / base.refreshTime;
			if (this.velocity > 0.8f)
			{
				if (!base.animal.audioSource.isPlaying)
				{
					base.animal.audioSource.clip = this.moveSound;
					base.animal.audioSource.volume = 10f;
					base.animal.audioSource.Play();
				}
			}
			else if (this.velocity < 0.3f)
			{
				base.animal.audioSource.Pause();
			}
		}
		if (base.animal != null)
		{
			this.lastPosition = base.animal.transform.position;
		}
	}

	public override void Act()
	{
		base.Act();
		// Backward input is scaled down: with the default 0.3, z = -1 becomes -0.3.
		if (this.moveDirection.z < 0f)
		{
			this.moveDirection.z = this.moveDirection.z * this.maxMoveBackSpeed;
		}
		// Diagonal input longer than 1 is normalized so it isn't faster than straight input.
		if (this.moveDirection.magnitude > 1f)
		{
			this.moveDirection.Normalize();
		}
		this.Move();
		this.UpdateAnimator();
	}

	protected virtual void UpdateAnimator()
	{
		if (base.animal.animator)
		{
			// While turning (|x| above 0.3) an extra 0.3 is subtracted before easing and added
			// back after, so the stored moveForward carries that offset.
			float moveForward = Mathf.Lerp(base.animal.animator.GetFloat("moveForward") - ((Mathf.Abs(this.moveDirection.x) <= 0.3f) ? 0f : 0.3f), this.moveDirection.z * this.speedMultiplyer, Time.deltaTime * 12f);
			base.animal.animator.SetFloat("moveForward", moveForward + ((Mathf.Abs(this.moveDirection.x) <= 0.3f) ? 0f : 0.3f));
			base.animal.animator.SetFloat("rotate", this.moveDirection.x);
			this.RotateModel(moveForward);
		}
	}

	protected virtual void Move()
	{
		float slopeFactor = 1f;
		Vector3 forward = base.animal.transform.forward;
		if (forward.y > 0f)
		{
			// Slows movement on upward slopes: a body tilted 30 degrees from vertical gets 1 -
			// 30/90, about 0.67 of its speed.
			slopeFactor = 1f - Vector3.Angle(Vector3.up, base.animal.transform.up) / 90f;
		}
		this.totalVelocity = base.animal.transform.forward.XZ().normalized * this.moveDirection.z * this.moveSpeed * this.speedMultiplyer * slopeFactor;
		// Only the horizontal part is replaced; the rigidbody's own vertical velocity is kept, so
		// gravity and falls continue.
		base.animal.rb.velocity = this.totalVelocity + base.animal.rb.velocity.Y();
		base.animal.transform.eulerAngles += Vector3.up * this.moveDirection.x * this.rotateSpeed * base.refreshTime;
	}

	private void RotateModel(float forward)
	{
		if (forward > 0f && this.rotateZ)
		{
			Transform transform = base.animal.animator.transform;
			// With forward 1 and x 1 the target roll is -30 degrees at the default angle. If the
			// current roll reads above 180, 360 is added (-30 becomes 330) so the lerp moves the
			// short way.
			float targetRoll = -this.zRotateAngle * forward * this.moveDirection.x;
			if (transform.eulerAngles.z > 180f)
			{
				targetRoll += 360f;
			}
			transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, transform.eulerAngles.XY(targetRoll), Time.deltaTime * 4f);
			float roll = transform.eulerAngles.z;
			if (roll > 180f)
			{
				roll -= 360f;
			}
			// The roll, brought into -180..180, is scaled by zRotateOffset over zRotateAngle: -30
			// degrees gives -2 with the defaults.
			roll *= this.zRotateOffset / this.zRotateAngle;
			transform.localPosition = transform.localPosition.YZ(roll);
		}
	}

	protected override void OnActivate()
	{
		base.OnActivate();
		if (base.animal.animator)
		{
			base.animal.animator.SetInteger("moveType", 0);
		}
	}

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		if (base.animal.animator)
		{
			// Clears the roll and shift applied by RotateModel when movement stops.
			Transform transform = base.animal.animator.transform;
			transform.localRotation = Quaternion.identity;
			transform.localPosition = Vector3.zero;
		}
	}

	public float moveSpeed = 1f;

	public float speedMultiplyer = 1f;

	public float rotateSpeed = 90f;

	[Header("Move")]
	public Vector3 moveDirection;

	public bool rotateToGround;

	public LayerMask layerMask;

	public bool rotateZ;

	public bool rotationSlowsAnimation;

	public float zRotateAngle = 30f;

	public float zRotateOffset = 2f;

	protected Vector3 totalVelocity;

	public AudioClip moveSound;

	private float velocity;

	private Vector3 lastPosition;

	private bool moveSoundPlaying;

	public float maxMoveBackSpeed = 0.3f;

	public float maxUpCoefficient = 0.6f;
}
