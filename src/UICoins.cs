using UnityEngine;

public class UICoins : MonoBehaviour 
{
	public UILabel text;

	void Awake()
	{
		GameController.onCoinsChange += GameController_onCoinsChange;
	}

	void OnDestroy()
	{
		GameController.onCoinsChange -= GameController_onCoinsChange;
	}

	void GameController_onCoinsChange (int value)
	{
		Refresh(value);
	}

	void Refresh(int coins)
	{
		text.text = coins.ToString();
	}

	// Use this for initialization
	void Start () 
	{
		Refresh(PlayerProfile.GetCoins());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
