using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class UILoader : MonoBehaviour 
{
    private bool gameLoaded;

    private float logoAnimationTimeRemaining;
    private float fadeAnimationTimeRemaining;

    public AnimationCurve fadeCurve;
    public AnimationCurve logoExitCurve;

    public CanvasGroup background;
    public RectTransform logo;
    public Vector3 logoExitOffset;

    public float androidPause = 1f;
    public float iosPause = 3f;

    public float loadDelay = 4f;

    public float logoAnimationTime = 0.5f;
    public float fadeAnimationTime = 0.5f;

	// Use this for initialization
	void Start ()
    {
        StartCoroutine(Load());
	}

    IEnumerator Load()
    {
#if UNITY_IOS
        float pauseDelay = iosPause;
#else
        float pauseDelay = androidPause;
#endif
        yield return new WaitForSeconds(pauseDelay);

        yield return SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);

        yield return new WaitForSeconds(loadDelay);

        fadeAnimationTimeRemaining = fadeAnimationTime;
        logoAnimationTimeRemaining = logoAnimationTime;
        gameLoaded = true;
    }

    void Awake()
    {
        PlayerProfile.MaintainData();
    }

    void Update()
    {
        if (gameLoaded)
        {
            if (logoAnimationTimeRemaining == 0f && fadeAnimationTimeRemaining == 0f)
            {
                Destroy(this.gameObject);
                return;
            }

            float logoPercentage = Mathf.Clamp01(1f - logoAnimationTimeRemaining/logoAnimationTime);
            float fadePercentage = Mathf.Clamp01(1f - fadeAnimationTimeRemaining/fadeAnimationTime);

            logoAnimationTimeRemaining -= Time.deltaTime;
            fadeAnimationTimeRemaining -= Time.deltaTime;

            if(logoAnimationTimeRemaining < 0f)
            {
                logoAnimationTimeRemaining = 0f;
            }

            if(fadeAnimationTimeRemaining < 0f)
            {
                fadeAnimationTimeRemaining = 0f;
            }

            background.alpha = Mathf.Lerp(1f, 0f, fadeCurve.Evaluate(fadePercentage));
            logo.anchoredPosition = Vector3.Lerp(Vector3.zero, logoExitOffset, logoExitCurve.Evaluate(logoPercentage));
        }
    }
}
