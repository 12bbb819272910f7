/*
 * Renders a share screenshot in two passes through one camera, which is switched off at all other
 * times. Capture frames the given world points, moves this object to their average and turns the
 * camera on for two frames with a clip range from overlayCullDistance to screenshotCullDistance,
 * so the scene is drawn. SaveLastScreenshot turns it on again with a range from minCullDistance to
 * overlayCullDistance, so only the near overlay (score text and interlacing) is drawn. It then
 * reads screenshotTexture into a PNG at ScreenshotLocation and calls back after half a second.
 * Both passes clear only depth, so the overlay pass draws over the colour the scene pass left in
 * the camera's target.
 */
using UnityEngine;
using System;
using System.Collections;

public class ScreenshotCamera : SingletonBehaviour<ScreenshotCamera>
{
    private const string CaptureFile = "screenshot.png";

    public RenderTexture screenshotTexture;
    public UnityStandardAssets.ImageEffects.BloomOptimized bloom;
    public GameObject interlacing;
    
    public Camera screenshotCamera;
    public UnityEngine.UI.Text scoreText;
    public GameObject uiOverlay;

    /// <summary>
    /// The three distances split depth into adjacent bands at overlayCullDistance: 1 to 100 for the
    /// overlay pass and 100 to 500 for the scene pass.
    /// </summary>
    private float minCullDistance = 1f;
    private float screenshotCullDistance = 500f;
    private float overlayCullDistance = 100f;

    public float minCameraSize = 45f;
    public float maxCameraSize = 90f;

    protected override void SingletonAwake()
    {
        // The camera starts off, so it renders only in the two-frame windows that the coroutines
        // open.
        screenshotCamera.gameObject.SetActive(false);
    }

    public static string ScreenshotLocation
    {
        get { return Application.persistentDataPath + "/" + CaptureFile; }
    }

    private IEnumerator CaptureScreenshot()
    {
        screenshotCamera.gameObject.SetActive(true);
        screenshotCamera.clearFlags = CameraClearFlags.Depth;
        screenshotCamera.nearClipPlane = overlayCullDistance;
        screenshotCamera.farClipPlane = screenshotCullDistance;
        bloom.enabled = GameController.Instance.activeTheme.useBloom;
        // Two yielded frames let the camera render with these settings before it is switched off
        // again.
        yield return null;
        yield return null;
        screenshotCamera.gameObject.SetActive(false);
    }

    private IEnumerator RenderOverlay(int score, Action completeCallback)
    {
        screenshotCamera.gameObject.SetActive(true);
        scoreText.text = score.ToString();
        screenshotCamera.clearFlags = CameraClearFlags.Depth;
        screenshotCamera.nearClipPlane = minCullDistance;
        screenshotCamera.farClipPlane = overlayCullDistance;
        bloom.enabled = false;
        interlacing.gameObject.SetActive(GameController.Instance.activeTheme.useInterlacing);

        yield return null;
        yield return null;

        // The score text is cleared after the overlay frames, so it does not appear in a later
        // scene pass.
        scoreText.text = string.Empty;
        screenshotCamera.gameObject.SetActive(false);

        try
        {
            // This reads the texture after the camera is off, taking whatever it rendered last. A
            // failure is only logged, and the callback below still runs.
            ScreenshotCamera.Instance.SaveScreenshot();
        }
        catch (Exception ex)
        {
            Debug.LogError("Could not save share screenshot with exception " + ex);
        }

        // slight pause before doing something with overlay screenshot
        yield return new WaitForSeconds(0.5f);

        completeCallback();
    }

    private void SaveScreenshot()
    {
        // ReadPixels copies from the active render texture, so screenshotTexture is made active
        // only for the copy and reset straight after.
        RenderTexture.active = screenshotTexture;
        Texture2D tex = new Texture2D(screenshotTexture.width, screenshotTexture.height);
        tex.ReadPixels(new Rect(Vector2.zero, new Vector2(screenshotTexture.width, screenshotTexture.height)), 0, 0);
        RenderTexture.active = null;

        byte[] bytes = tex.EncodeToPNG();
        // The Texture2D is needed only for encoding, so it is destroyed before the file write.
        Destroy(tex);
        System.IO.File.WriteAllBytes(ScreenshotLocation, bytes);
        Debug.Log("Saved screenshot to " + ScreenshotLocation);
    }

    void Start()
    {

    }

    /// <summary>
    /// Sets the orthographic size from the targets' vertical spread in viewport space, centres this
    /// object on their mean, then starts the scene pass. Example: minY 0.1 and maxY 0.9 give a
    /// distance of 0.8, and Lerp(45, 90, 0.3) gives a size of 58.5. A spread of 0.5 or less keeps
    /// 45, and 1.5 or more gives 90. With no targets the size stays 45 and the position goes to the
    /// origin.
    /// </summary>
    public void Capture(params Vector3[] targets)
    {
        // fit targets in view
        float size = minCameraSize;

        // calc target center
        Vector3 targetCenter = Vector3.zero;
        float minX = float.MaxValue;
        float minY = float.MaxValue;
        float maxX = float.MinValue;
        float maxY = float.MinValue;

        for (int i = 0; i < targets.Length; ++i)
        {
            targetCenter += targets[i];
            
            // Viewport points are taken from the camera's current pose, before it moves, so the
            // spread depends on where the last capture left it.
            Vector3 target = screenshotCamera.WorldToViewportPoint(targets[i]);

            if (target.x < minX) minX = target.x;
            if (target.y < minY) minY = target.y;
            if (target.x > maxX) maxX = target.x;
            if (target.y > maxY) maxY = target.y;
        }

        if (targets.Length > 0)
        {
            targetCenter /= targets.Length;

            // x is fixed at 0, so only the vertical spread affects the size.
            Vector2 min = new Vector2(0f, minY);
            Vector2 max = new Vector2(0f, maxY);

            float distance = (min - max).magnitude;
            if (distance > 0.5f)
            {
                size = Mathf.Lerp(minCameraSize, maxCameraSize, Mathf.Clamp01(distance - 0.5f));
            }
        }

        screenshotCamera.orthographicSize = size;

        // move camera to center
        this.transform.position = targetCenter;

        // create screenshot
        StartCoroutine(CaptureScreenshot());
    }

    public void SaveLastScreenshot(int score, Action completeCallback)
    {
        StartCoroutine(RenderOverlay(score, completeCallback));
    }
}
