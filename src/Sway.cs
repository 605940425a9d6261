/*
 * Tilts a transform toward a small rotation driven by two input axes and eases there over frames.
 */
using System;
using UnityEngine;

[Serializable]
public class Sway
{
	[SerializeField] private float amount = 0.02f;
	[SerializeField] private float maxamount = 0.03f;
	[SerializeField] private float smooth = 3.0f;

	public Sway()
	{

	}

	public void Update(Transform transform, float x, float y)
	{
		Vector3 euler = Vector3.zero;
		euler.x = y * this.amount;
		euler.y = -x * this.amount;

		// Caps each angle at plus or minus maxamount degrees: with amount 0.02, an x of 2 gives
		// -0.04, which is clamped to -0.03.
		euler.x = Mathf.Clamp(euler.x, -this.maxamount, this.maxamount);
		euler.y = Mathf.Clamp(euler.y, -this.maxamount, this.maxamount);

		Quaternion targetRotation = Quaternion.Euler(euler);
		transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, Time.deltaTime * this.smooth);
	}
}
