using UnityEngine;

public class BackgroundScroll : MonoBehaviour
{
	public MeshRenderer front;
	public MeshRenderer middle;
	public MeshRenderer back;

	BackgroundConfig.ScrollConfig config;
	float scroll;

	public void LoadConfig(BackgroundConfig.ScrollConfig scrollConfig)
	{
		config = scrollConfig;
		scroll = 0f;
		Apply(front, config.front);
		Apply(middle, config.middle);
		Apply(back, config.back);
	}

	void Update()
	{
		if(config == null)
		{
			return;
		}

		scroll += Time.deltaTime;
		Apply(front, config.front);
		Apply(middle, config.middle);
		Apply(back, config.back);
	}

	void Apply(MeshRenderer layer, BackgroundConfig.LayerConfig layerConfig)
	{
		layer.material.mainTexture = layerConfig.texture;
		layer.material.color = layerConfig.color;
		layer.material.mainTextureScale = layerConfig.scale;
		layer.material.mainTextureOffset = layerConfig.offset + new Vector2(0f, scroll * layerConfig.speed);
	}
}
