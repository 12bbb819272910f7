/*
 * Recoil: Kick pushes the object by kickOffset, and it eases back over recoverTime. The offset is
 * added on top of wherever other code puts the object, from LateUpdate until the next Update, so
 * a position other code reads during the frame (a camera shake's start) never holds it.
 */
using UnityEngine;

public class KickEffect : MonoBehaviour
{
	public Vector3 kickOffset = new Vector3(0f, -0.5f, 0f);
	public float recoverTime = 0.1f;

	private float amount;
	private Vector3 applied;
	private Vector3 placed;

	public void Kick()
	{
		amount = 1f;
	}

	void Update()
	{
		// unless other code has put the object somewhere since
		if(transform.localPosition == placed)
		{
			transform.localPosition -= applied;
		}
	}

	void LateUpdate()
	{
		amount = Mathf.Max(0f, amount - Time.unscaledDeltaTime / recoverTime);
		applied = kickOffset * amount;
		transform.localPosition += applied;
		placed = transform.localPosition;
	}
}
