/*
 * Shows or hides a lock image and purchase button for the bus currently centred by BusSelection,
 * and charges coins to unlock it. Update re-reads the saved coin total and, for indexes 1 to 4,
 * checks the matching purchased flag, showing the lock and price only while that flag lacks "YES".
 * BuyBus uses the same index to pick a price. If the player can afford it, BuyBus deducts the
 * price, sets the flag and saves the new total, so the next Update hides the lock. Otherwise it
 * shows a toast in the current localization language.
 */
using UnityEngine;
using UnityEngine.UI;

public class BusPurchaseController : MonoBehaviour {
	/// <summary>
	/// Found by child position in Start, not by reference: the lock image must stay the seventh
	/// child and the purchase button the sixth, or GetChild returns the wrong objects or throws.
	/// </summary>
	GameObject LockImage;
	GameObject BusPurchaseButton;

	int playerCoins = 0;

	public Text busPrice;

	public GameObject rewardedVideoButton;

	// Use this for initialization
	void Start () {
		LockImage = transform.GetChild(6).gameObject;
		BusPurchaseButton = transform.GetChild(5).gameObject;

		playerCoins = PlayerPrefs.GetInt ("mountainRide_totalCoinsOfPlayer");
	}
	
	// Update is called once per frame
	void Update () {
		// Re-read every frame so the total that BuyBus compares against reflects any saved change
		// since Start.
		playerCoins = PlayerPrefs.GetInt ("mountainRide_totalCoinsOfPlayer");
		// Index 0 has no purchased flag or price, so it is always treated as unlocked; indexes
		// above 4 leave the buttons as they were.
		if (BusSelection.BusIndex == 0) {
			DeactivateButtons();
		}
		else if (BusSelection.BusIndex == 1)
		{
			// A bus counts as bought when its stored string contains "YES"; any other value shows
			// the lock.
			if ( MountainRideMemoryHandler.GetBus2Purchased().Contains ( "YES"))
			{
				DeactivateButtons();
			}
			else
			{
				ActivateButtons();
				// The price text is rewritten every frame while the lock is shown, so it always
				// matches the bus in view.
				busPrice.text = Constants.Bus2Price.ToString();
			}
		}
		else if (BusSelection.BusIndex == 2)
		{
			if ( MountainRideMemoryHandler.GetBus3Purchased().Contains ( "YES"))
			{
				DeactivateButtons();
			}
			else
			{
				ActivateButtons();
				busPrice.text = Constants.Bus3Price.ToString();
			}
		}
		else if (BusSelection.BusIndex == 3)
		{
			if ( MountainRideMemoryHandler.GetBus4Purchased().Contains ( "YES"))
			{
				DeactivateButtons();
			}
			else
			{
				ActivateButtons();
				busPrice.text = Constants.Bus4Price.ToString();
			}
		}
		else if (BusSelection.BusIndex == 4)
		{
			if ( MountainRideMemoryHandler.GetBus5Purchased().Contains ( "YES"))
			{
				DeactivateButtons();
			}
			else
			{
				ActivateButtons();
				busPrice.text = Constants.Bus5Price.ToString();
			}
		}
	}

	private void ActivateButtons ()
	{
		LockImage.SetActive(true);
		BusPurchaseButton.SetActive(true);
	}

	private void DeactivateButtons ()
	{
		LockImage.SetActive(false);
		BusPurchaseButton.SetActive(false);
	}


	/// <summary>
	/// Charges the price for the bus at BusSelection.BusIndex, mapping index 1 to Bus2Price through
	/// index 4 to Bus5Price; index 0 or any other value does nothing. Example: with 1200 coins at
	/// index 2, 1200 &gt;= 1000, so 200 remains, the flag for bus 3 becomes "YES" and 200 is saved.
	/// </summary>
	public void BuyBus ()
	{
		if (BusSelection.BusIndex == 1)
		{
			if ( playerCoins >= Constants.Bus2Price)
			{
				playerCoins -= Constants.Bus2Price;
				// Setting the flag is what makes the next Update hide the lock and price for this
				// bus.
				MountainRideMemoryHandler.SetBus2Purchased("YES");
				PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", playerCoins);
			}
			else
			{
				// Picks the toast text by substring match on LeanLocalization's current language;
				// a language matching none of these six shows no toast, and the coins stay
				// untouched either way.
				if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("English"))
					GetComponent<ShowToast>().showToastOnUiThread("你的金币不足");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("French"))
					GetComponent<ShowToast>().showToastOnUiThread("Vous n'avez pas assez Pièces...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Italian"))
					GetComponent<ShowToast>().showToastOnUiThread("Non ne hai abbastanza Monete...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("German"))
					GetComponent<ShowToast>().showToastOnUiThread("Sie haben nicht genug Münzen...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Spanish"))
					GetComponent<ShowToast>().showToastOnUiThread("No tienes suficientes monedas...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese"))
					GetComponent<ShowToast>().showToastOnUiThread("Não tem o suficiente Moedas...");
			}
		}
		else if (BusSelection.BusIndex == 2)
		{
			// Same flow as bus 2, with Bus3Price and the bus 3 flag.
			if ( playerCoins >= Constants.Bus3Price)
			{
				playerCoins -= Constants.Bus3Price;
				MountainRideMemoryHandler.SetBus3Purchased("YES");
				PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", playerCoins);
			}
			else
			{
				if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("English"))
					GetComponent<ShowToast>().showToastOnUiThread("你的金币不足");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("French"))
					GetComponent<ShowToast>().showToastOnUiThread("Vous n'avez pas assez Pièces...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Italian"))
					GetComponent<ShowToast>().showToastOnUiThread("Non ne hai abbastanza Monete...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("German"))
					GetComponent<ShowToast>().showToastOnUiThread("Sie haben nicht genug Münzen...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Spanish"))
					GetComponent<ShowToast>().showToastOnUiThread("No tienes suficientes monedas...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese"))
					GetComponent<ShowToast>().showToastOnUiThread("Não tem o suficiente Moedas...");
			}
		}
		else if (BusSelection.BusIndex == 3)
		{
			// Same flow for bus 4 with its price and flag.
			if ( playerCoins >= Constants.Bus4Price)
			{
				playerCoins -= Constants.Bus4Price;
				MountainRideMemoryHandler.SetBus4Purchased("YES");
				PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", playerCoins );
			}
			else
			{
				if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("English"))
					GetComponent<ShowToast>().showToastOnUiThread("你的金币不足");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("French"))
					GetComponent<ShowToast>().showToastOnUiThread("Vous n'avez pas assez Pièces...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Italian"))
					GetComponent<ShowToast>().showToastOnUiThread("Non ne hai abbastanza Monete...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("German"))
					GetComponent<ShowToast>().showToastOnUiThread("Sie haben nicht genug Münzen...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Spanish"))
					GetComponent<ShowToast>().showToastOnUiThread("No tienes suficientes monedas...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese"))
					GetComponent<ShowToast>().showToastOnUiThread("Não tem o suficiente Moedas...");
			}
		}
		else if (BusSelection.BusIndex == 4)
		{
			// Same flow for bus 5, the last index BusSelection allows.
			if ( playerCoins >= Constants.Bus5Price)
			{
				playerCoins -= Constants.Bus5Price;
				MountainRideMemoryHandler.SetBus5Purchased("YES");
				PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", playerCoins );
			}
			else
			{
				if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("English"))
					GetComponent<ShowToast>().showToastOnUiThread("你的金币不足");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("French"))
					GetComponent<ShowToast>().showToastOnUiThread("Vous n'avez pas assez Pièces...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Italian"))
					GetComponent<ShowToast>().showToastOnUiThread("Non ne hai abbastanza Monete...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("German"))
					GetComponent<ShowToast>().showToastOnUiThread("Sie haben nicht genug Münzen...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Spanish"))
					GetComponent<ShowToast>().showToastOnUiThread("No tienes suficientes monedas...");
				else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese"))
					GetComponent<ShowToast>().showToastOnUiThread("Não tem o suficiente Moedas...");
			}
		}


	}
}
