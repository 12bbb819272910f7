/*
 * Recoil: Kick pushes the object by kickOffset, and it eases back over recoverTime. The offset is
 * added on top of wherever other code puts the object.
 */
using UnityEngine;

public class KickEffect : MonoBehaviour
{
	public Vector3 kickOffset = new Vector3(0f, -0.5f, 0f);
	public float recoverTime = 0.1f;

	private float amount;
	private Vector3 applied;

	public void Kick()
	{
		amount = 1f;
	}

	void LateUpdate()
	{
		amount = Mathf.Max(0f, amount - Time.unscaledDeltaTime / recoverTime);
		Vector3 offset = kickOffset * amount;
		transform.localPosition += offset - applied;
		applied = offset;
	}
}
