/*
 * Writes the version string into its label once, in Awake.
 */
using UnityEngine;

public class UIVersionNumber : MonoBehaviour {
	public UILabel text;
	void Awake () {
		text.text = VersionInfo.Version;
	}
	
	void Start () {
	
	}
}
