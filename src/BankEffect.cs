/*
 * Tilts a ship model with its movement: sideways speed rolls it, vertical speed pitches it, up to
 * the angles of GameSettings.shipBank.
 */
using UnityEngine;

public class BankEffect : MonoBehaviour
{
	private Vector3 lastPosition;
	private float horizontalAngle;
	private float verticalAngle;

	void OnEnable()
	{
		lastPosition = transform.position;
	}

	void LateUpdate()
	{
		if(Time.deltaTime <= 0f)
		{
			return;
		}

		GameSettings.ShipBankDefaults bank = GameController.settings.shipBank;
		Vector3 velocity = (transform.position - lastPosition) / Time.deltaTime;
		lastPosition = transform.position;

		float horizontal = -Mathf.Clamp(velocity.x / bank.horizontalVelocityMaxSpeed, -1f, 1f) * bank.maxHorizontalBankAngle;
		float vertical = Mathf.Clamp(velocity.y / bank.verticalVelocityMaxSpeed, -1f, 1f) * bank.maxVerticalBankAngle;
		horizontalAngle = Mathf.Lerp(horizontalAngle, horizontal, bank.bankHorizontalSpeed);
		verticalAngle = Mathf.Lerp(verticalAngle, vertical, bank.bankVerticalSpeed);
		transform.localRotation = Quaternion.Euler(verticalAngle, horizontalAngle, 0f);
	}
}
