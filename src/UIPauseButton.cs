/*
 * Button handler that opens the pause panel by calling Activate(true) on UIController's pause.
 */
using UnityEngine;

public class UIPauseButton : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	
	}
	
	public void OnClick_Pause()
    {
        UIController.Instance.pause.Activate(true);
    }
}
