/*
 * Opens the code entry after activationTapCount clicks, each within tapTimeout seconds of the one
 * before. A slower click restarts the count at one.
 */
using UnityEngine;

public class UICodeEntryActivator : MonoBehaviour {
	public float tapTimeout = 0.5f;
	public int activationTapCount = 3;
	private float lastTapTime;
	private float currentTapCount;


	private void Start() {
	}

	private void OnClick() {
		if (Time.time - this.lastTapTime > tapTimeout) {
			this.currentTapCount = 1;
		} else {
			++this.currentTapCount;
		}
		this.lastTapTime = Time.time;
		if (this.currentTapCount >= this.activationTapCount) {
			this.currentTapCount = 0;
			UIController.Instance.codeEntry.Activate();
		}
	}
}
