/*
 * Makes new vectors from parts of one: XZ flattens onto the ground plane for PathFindAbility's
 * distances, the others replace or keep single axes, and RandomizeXZ shifts x and z each by up to
 * range.
 */
using UnityEngine;

public static class Vector3Extensions
{
	public static Vector3 XZ(this Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}

	public static Vector3 XZ(this Vector3 v, Vector3 y)
	{
		return new Vector3(v.x, y.y, v.z);
	}

	public static Vector3 XY(this Vector3 v)
	{
		return new Vector3(v.x, v.y, 0f);
	}

	public static Vector3 XY(this Vector3 v, float z)
	{
		return new Vector3(v.x, v.y, z);
	}

	public static Vector3 Y(this Vector3 v)
	{
		return new Vector3(0f, v.y, 0f);
	}

	public static Vector3 YZ(this Vector3 v, float x)
	{
		return new Vector3(x, v.y, v.z);
	}

	public static Vector3 RandomizeXZ(this Vector3 v, float range)
	{
		return new Vector3(v.x + Random.Range(-range, range), v.y, v.z + Random.Range(-range, range));
	}
}
