/*
 * Shakes this camera's transform with a tween and keeps track of which camera is active, plus the
 * bloom and kick effects. A Shake that arrives while a normal shake is running adds its force to a
 * chain count, completes the running tween and starts a stronger one. A running high-priority
 * shake makes new shakes return early instead. The chain count is capped at maxShakeMultiplier.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(KickEffect))]
public class CameraController : SingletonBehaviour<CameraController> {
	public Camera gameCamera;
	public Camera activeCamera;
	public Vector2 baseCameraShake;
	public Vector2 chainCameraShake;
	public BloomOptimized bloom;
	public float shakeDuration = 0.3f;
	public int maxShakeMultiplier = 5;

	private int explosionChain;
	private bool highPriorityShake;
	private GoTween activeShake;

	public void SetActiveCamera(Camera newCamera) {
		this.activeCamera = newCamera;
	}

	public void ResetActiveCamera() {
		this.activeCamera = this.gameCamera;
	}

	public KickEffect kick {
		get;
		private set;
	}

	public void EnableBloom(bool isEnabled) {
		this.bloom.enabled = isEnabled;
	}
	
	protected override void SingletonAwake() {
		this.kick = GetComponent<KickEffect>();
	}

	public void Shake(int forceMultiplier = 1, float? duration = null, bool highPriority = false) {
		if (!enabled || !gameObject.activeSelf) return;
		if (activeShake != null && this.activeShake.state == GoTweenState.Running) {
			if (this.highPriorityShake) {
				return;
			} else {
				// The new force is added before the running tween is completed, so the replacement
				// shake starts from the summed chain.
				this.explosionChain += forceMultiplier;
				this.activeShake.complete();
			}
		} else {
			this.explosionChain = forceMultiplier;
		}

		this.explosionChain = Mathf.Min(this.maxShakeMultiplier, this.explosionChain);
		this.highPriorityShake = highPriority;
		// The chain count scales the extra shake. With base (0.1,0.1), chain (0.05,0.05) and a
		// count of 3, the amount is (0.2,0.2). A count of 1 gives only the base. Without a
		// duration argument, shakeDuration is used.
		activeShake = Go.to(transform, duration.HasValue ? duration.Value : this.shakeDuration, 
			new GoTweenConfig().shake(
				this.baseCameraShake + this.chainCameraShake * (this.explosionChain - 1)
				, GoShakeType.Position
				, 1)
				.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
			);
	}

	private void Start() {
		this.activeCamera = this.gameCamera;
	}

	private void LateUpdate() {
	}
}
