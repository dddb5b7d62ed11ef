using UnityEngine;

/// <summary>
/// Steers the animal's MoveAbility toward target until it is within reachDistance; a target that
/// is the animal itself (or none) means stay.
/// </summary>
public class PathFindAbility : PassiveAbility
{
	public override void AbilityStart()
	{
		base.AbilityStart();
		this.moveAbility = base.GetAbility<MoveAbility>();
	}

	public override void Act()
	{
		base.Act();
		Transform self = base.animal.transform;
		if (this.moveAbility == null)
		{
			return;
		}
		if (this.TargetReached)
		{
			this.moveAbility.moveDirection = Vector3.zero;
			return;
		}
		Vector3 offset = (this.target.position - self.position).XZ();
		// Signed yaw from the flattened forward to the target, in (-180, 180]; positive turns right.
		Vector3 forward = self.forward;
		float angle = (Mathf.Atan2(offset.x, offset.z) - Mathf.Atan2(forward.x, forward.z)) * Mathf.Rad2Deg;
		angle -= Mathf.Floor((angle + 180f) / 360f) * 360f;
		// Scaled so one MoveAbility step turns at most the angle left.
		float step = Mathf.Max(this.moveAbility.rotateSpeed * this.moveAbility.refreshTime, 0.001f);
		this.moveAbility.moveDirection = new Vector3(Mathf.Clamp(angle / step, -1f, 1f), 0f, (Mathf.Abs(angle) <= this.facingAngle) ? 1f : 0f);
	}

	public Transform target;

	// Read from the current target, so it is never left over from the one before.
	public bool TargetReached
	{
		get
		{
			Transform self = base.animal.transform;
			return this.target == null || this.target == self || (this.target.position - self.position).XZ().magnitude <= this.reachDistance;
		}
	}

	public float reachDistance = 1f;

	public float facingAngle = 45f;

	private MoveAbility moveAbility;
}
