/*
 * Opens the code entry view that matches the active theme's secret code type. When the view
 * reports back, the code is logged to analytics, the view and this object are hidden, and any
 * non-empty code is submitted to the secret code service.
 */
using UnityEngine;

public class UICodeEntryController : MonoBehaviour {
	public UICodeEntry doomed;

	private CodeEntryType activeCodeEntryType;
	private UICodeEntry activeCodeEntry;

	public void Activate() {
		this.gameObject.SetActive(true);
		this.Show(GameController.Instance.activeTheme.secretCodeType, this.OnCodeEntry);
	}

	private void OnCodeEntry(string code) {
		AnalyticsService.EnterCode(this.activeCodeEntryType, code);
		if (this.activeCodeEntry != null) {
			AnalyticsService.CloseConsole(this.activeCodeEntryType);
			this.activeCodeEntry.gameObject.SetActive(false);
			this.activeCodeEntry = null;
			this.activeCodeEntryType = CodeEntryType.None;
		}
		if (!string.IsNullOrEmpty(code)) {
			SecretCodeService.Instance.SubmitCode(code);
		}
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only the Doomed type has a view. For None or any other type the callback runs immediately
	/// with null, so this object is hidden again within the same Activate call and nothing is
	/// submitted.
	/// </summary>
	private void Show(CodeEntryType type, System.Action<string> callback) {
		this.activeCodeEntry = null;
		switch (type) {
			case CodeEntryType.Doomed:
				this.activeCodeEntry = this.doomed;
				this.activeCodeEntryType = CodeEntryType.Doomed;
				break;
			case CodeEntryType.None: 
				break;
		}
		if (this.activeCodeEntry == null) {
			callback(null);
			return;
		}

		AnalyticsService.OpenConsole(type);
		this.activeCodeEntry.gameObject.SetActive(true);
		this.activeCodeEntry.Show(callback);
	}

	private void Start () {
	}
}
