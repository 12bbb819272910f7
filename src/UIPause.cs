/*
 * Pauses play and resumes it after a visible countdown. Activate sets TimeController's paused flag
 * and shows the overlay with the pause icon. A resume click, or the app coming back from the
 * background, stamps pauseEndTime. Update then counts down in real time: the icon stays up for
 * pauseIconDelay, the countdown label shows for the next resumeDelay seconds, and then Resume
 * clears the pause. menuOpen, appIsPaused and autoResume gate the countdown.
 */
using UnityEngine;

public class UIPause : MonoBehaviour {
    public float resumeDelay = 3f;
    public float pauseIconDelay = 0.2f;

    public Transform pauseIcon;
    public GameObject overlay;

    public bool enableAutoPause = true;

    public GameObject pauseMenu;
    public GameObject pauseButton;

    public UILabel countdownText;

    private bool menuOpen;
    private bool appIsPaused;
    private bool autoResume;

    private float pauseEndTime;

    private void Start() {

    }

    private void Awake() {
        overlay.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the display to the icon and preloads the countdown text with ceil(resumeDelay), for
    /// example 3 for 3f, so the first number shown is already correct.
    /// </summary>
    public void Activate(bool showPauseMenu) {
        TimeController.Instance.paused = true;
        overlay.gameObject.SetActive(true);

        countdownText.gameObject.SetActive(false);
        pauseIcon.gameObject.SetActive(true);

        countdownText.text = Mathf.CeilToInt(resumeDelay).ToString();

        pauseMenu.SetActive(showPauseMenu);
        menuOpen = showPauseMenu;
    }

    /// <summary>
    /// Starts the countdown from this moment; Update does the rest.
    /// </summary>
    public void OnClick_Resume() {
        pauseMenu.SetActive(false);

        pauseEndTime = Time.realtimeSinceStartup;
        autoResume = true;
        menuOpen = false;
    }

    public void ShowButton (bool show) {
        pauseButton.SetActive(show);
    }

    private void Resume() {

        TimeController.Instance.paused = false;
        autoResume = false;

        overlay.gameObject.SetActive(false);
    }

    private void Update() {

        // The countdown runs only when no menu is open, the app is in the foreground and a resume
        // has been requested.
        if (menuOpen ||  appIsPaused || !autoResume) {
            return;
        }

        // With resumeDelay 3 and pauseIconDelay 0.2, pauseLength is 3.2: after 0.1 s secondsLeft
        // is 3.1, so the icon stays; after 0.5 s it is 2.7, so the label replaces the icon and
        // shows 3; after 3.2 s Resume runs.
        float pauseLength = resumeDelay + pauseIconDelay;
        float secondsLeft =  pauseLength - (Time.realtimeSinceStartup - pauseEndTime);

        if (secondsLeft > 0) {

            if (secondsLeft < resumeDelay && pauseIcon.gameObject.activeSelf) {
                countdownText.gameObject.SetActive(true);
                pauseIcon.gameObject.SetActive(false);
            }

            countdownText.text = Mathf.CeilToInt(secondsLeft).ToString();

        } else {
            Resume();
        }
    }

    /// <summary>
    /// Auto-pause happens only mid-game, with no menu open and enableAutoPause set, and it sets
    /// autoResume so the countdown starts once the app returns; on return pauseEndTime is reset, so
    /// time spent in the background does not count toward the countdown.
    /// </summary>
    private void OnApplicationPause(bool isPaused) {
        if (isPaused && !menuOpen && enableAutoPause && GameController.Instance.isPlaying) {
            appIsPaused = true;
            autoResume = true;
            Activate(false);
        } else if(!isPaused){
            pauseEndTime = Time.realtimeSinceStartup;
            appIsPaused = false;
        }
    }

    /// <summary>
    /// Losing focus is handled as an app pause and regaining it as a resume.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus) {
        OnApplicationPause(!hasFocus);
    }


}
