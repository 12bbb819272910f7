using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraResizer : MonoBehaviour {
	private Camera gameCamera;
	public Vector2 maxRatio;
	public Vector2 minRatio;
	public float maxSize;
	public float minSize;

	private void Awake() {
		this.gameCamera = GetComponent<Camera>();
		ScaleCamera();
	}

	private void Start() {
	}
	// Make sure that we always see the same horizontal
		// Use this to make sure that we also have a minimum height of x-y
	private void ScaleCamera() {
			// Get the device aspect ratio
		float currentRatio = (float)Screen.width/(float)Screen.height;
		float ratioMax = maxRatio.x/maxRatio.y;
		float ratioMin = minRatio.x/minRatio.y;
		float interpolant = Mathf.Clamp01(1f - (currentRatio - ratioMin)/(ratioMax - ratioMin));

		gameCamera.orthographicSize = Mathf.Lerp(minSize, maxSize, interpolant);
	}

	private void LateUpdate () {
	}
}
