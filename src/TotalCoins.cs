/*
 * Each frame, after updates, reads the player's saved coin total from PlayerPrefs and shows it in
 * the first child's Text.
 */
using UnityEngine;

public class TotalCoins : MonoBehaviour {
	private int playerCoins;
	private UnityEngine.UI.Text Coins_Text;
	// Use this for initialization
	void Start () {
		Coins_Text = transform.GetChild(0).GetComponent<UnityEngine.UI.Text>();
	}
	
	void LateUpdate () {
		playerCoins = PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer");
		Coins_Text.text = playerCoins.ToString();
	}
}
