/*
 * Plays secret-unlock feedback: a flash in the complete or progress colour for flashTime, plus the
 * matching sound. Both can also be called from the component's context menu in the editor.
 */
using UnityEngine;

public class UISecretUnlockEffect : MonoBehaviour
{
    public UIFlash flash;
    public Color completeColour;
    public Color progressColour;
    public float flashTime;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    [ContextMenu("Fire Complete")]
    public void FireComplete()
    {
        flash.Show(completeColour, flashTime);
        AudioController.Instance.SecretComplete();
    }

    [ContextMenu("Fire Progress")]
    public void FireProgress()
    {
        flash.Show(progressColour, flashTime);
        AudioController.Instance.SecretProgress();
    }
}
