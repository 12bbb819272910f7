/*
 * Renders each non-random ship from the settings' libraries into a render texture and saves it as
 * a PNG at that ship's share-image path. Run from the context menu in play mode, the coroutine
 * points the game camera at the render texture. For each ship it spawns the model at the spawn
 * point in its share pose and sets the name text, interlacing overlay, bloom and a background. It
 * then waits two frames, captures, waits two more frames and destroys the model. Start stores the
 * scene's bloom intensity so that themes without bloom can restore it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class ShipScreenshotGenerator : MonoBehaviour {
	public GameSettings settings;
	public RenderTexture renderTexture;
	public Camera gameCamera;
	public Transform spawnPoint;
	public Text shipName;
	public Image background;
	public Image gradient;
	public GameObject overlayInterlacing;
	public UnityStandardAssets.ImageEffects.Bloom bloom;
	private float standardBloom;
	public float effectBloom = 2;

	public void SaveScreenshot(ShipData shipData) {
		// documentation for writing images to disk from unity:
		// http://docs.unity3d.com/ScriptReference/Texture2D.EncodeToPNG.html
		// http://docs.unity3d.com/ScriptReference/Texture2D.EncodeToJPG.html

		// Read from the rendertexture into a texture2d
		RenderTexture.active = renderTexture;
		var tex = new Texture2D(renderTexture.width, renderTexture.height);
		// ReadPixels copies from whichever RenderTexture is active, which is why the render
		// texture is made active just before this and reset to null after.
		tex.ReadPixels(new Rect(Vector2.zero, new Vector2(renderTexture.width, renderTexture.height)), 0, 0);
		RenderTexture.active = null;

		// encode that texture2d
		byte[] bytes = tex.EncodeToPNG();
		// The PNG bytes already hold the image, so the temporary texture is destroyed to free its
		// memory.
		Destroy(tex);
		var path = ShipService.GetShareImage(shipData);
		// Any earlier image for the same ship id is overwritten.
		File.WriteAllBytes(path, bytes);
		Debug.Log("Saved image to " + path);
	}

	private void Start () {
		this.standardBloom = this.bloom.bloomIntensity;
	}

	private void Update () {
	}

	[ContextMenu("Generate Share Images")]
	public void GenerateShareImages() {
		if (!Application.isPlaying) {
			Debug.LogError("Can only capture image during play mode");
			return;
		}
		StartCoroutine(this.BuildImages());
	}

	private IEnumerator BuildImages() {
		this.gameCamera.targetTexture = this.renderTexture;
		foreach(var library in this.settings.ships) {
			foreach (var ship in library.ships) {
				if (ship.isRandom) continue;
				yield return null;
				Debug.Log("Generating share image for " + ship.shipName);
				var shipModel = ShipService.Instantiate(ship, true, true);
				shipModel.transform.SetParent(this.spawnPoint, false);
				shipModel.transform.localPosition = ship.shareImagePosition;
				shipModel.transform.localEulerAngles = ship.shareImageRotation;
				shipModel.transform.localScale = ship.shareImageScale;
				this.shipName.text = ship.shipName;
				var theme = ship.theme == null ? this.settings.defaultTheme : ship.theme;
				this.overlayInterlacing.SetActive(theme.useInterlacing);
				this.bloom.bloomIntensity = theme.useBloom ? this.effectBloom : this.standardBloom;
				BackgroundConfig bg;
				if (ship.backgrounds != null && ship.backgrounds.Count > 0) {
					// A ship's own backgrounds take precedence over the theme's. The int overload
					// of Random.Range excludes the upper bound, so the index stays within the
					// list.
					bg = ship.backgrounds[Random.Range(0, ship.backgrounds.Count)];
				} else {
					// pick a random one from the theme
					bg = theme.backgrounds[Random.Range(0, theme.backgrounds.Length)];
				}
				this.background.color = bg.mainColor;
				if (bg.useGradient) {
					this.gradient.gameObject.SetActive(true);
					this.gradient.color = bg.gradientColor;
				} else {
					this.gradient.gameObject.SetActive(false);
				}
				// These frames let the camera render the updated model, text and effects into the
				// render texture before it is read.
				yield return null;
				yield return null;
				this.SaveScreenshot(ship);
				yield return null;
				yield return null;
				// The model is removed before the next ship, so two models never appear in one
				// capture.
				DestroyImmediate(shipModel.gameObject);
			}
		}
		this.gameCamera.targetTexture = null;
	}
}
