/*
 * Opens the code entry UI when its OnClick handler runs.
 */
using UnityEngine;

public class UICodeActivatorButton : MonoBehaviour {
	private void Start() {
	}
	
	private void Update () {
	}

	public void OnClick() {
		UIController.Instance.codeEntry.Activate();
	}
}
