using System;
using UnityEngine;

/// <summary>
/// Turns the character (yaw) and its camera (pitch, within 90 degrees up and down) by the look input
/// times the sensitivities.
/// </summary>
[Serializable]
public class MouseLook
{
	public float XSensitivity = 2f;
	public float YSensitivity = 2f;

	private Quaternion characterRotation;
	private Quaternion cameraRotation;
	private float pitch;

	public MouseLook()
	{

	}

	public void Initialize(Transform character, Transform camera)
	{
		this.characterRotation = character.localRotation;
		this.cameraRotation = camera.localRotation;
		this.pitch = 0f;
	}

	/// <summary>
	/// Positive y looks up, so it lowers the pitch.
	/// </summary>
	public void LookRotation(Transform character, Transform camera, float x, float y)
	{
		this.characterRotation *= Quaternion.Euler(0f, x * this.XSensitivity, 0f);
		this.pitch = Mathf.Clamp(this.pitch - y * this.YSensitivity, -90f, 90f);

		character.localRotation = this.characterRotation;
		camera.localRotation = this.cameraRotation * Quaternion.Euler(this.pitch, 0f, 0f);
	}
}
