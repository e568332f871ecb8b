using UnityEngine;
using UnityEngine.UI;


//this script is used for calculating total income for that particular trip
// AND ALSO DETECT player cash Balance during start of game
public class CoinsScript : MonoBehaviour {
	
	public int[] totalIncomeOfLevel;//Income for completing that current level
	public int DamageCost;// total damages of the trip
	public int totalIncomeOfPlayer;// total income of the trip

	private GameObject Bus;// storing bus object
	private BusMovement bus_Script;
	//for cash flow animation
	private int intermidiateCoinsForAnimation;// temporary variable for smooth cash change on the cash UI
	private int totalCoinsOfPlayer;//total coins of player
	private Text totalCoinsOfPlayer_Text;//text for total cast on UI
	private int intermediateCoins;// temporary variable for smooth cash change on the cash UI
	private bool incomeCalculated; // to check whether income is calculated
	private int highestIncomeEarn;// this is to store highest incoem made by player

	public static bool totalCoinsOfPlayer_Flag = false; // flag to check when total coins of player is changed , and needed to change on UI
	bool coinsCountOnce = false;

	public Text routeText;
	// Use this for initialization
	void Start () {
		
		totalCoinsOfPlayer = PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer");//get the total income earned by player to show on UI
		highestIncomeEarn = PlayerPrefs.GetInt("mountainRide_highestIncomeEarnOfLevel" + LevelSelection.levelIndex.ToString ());
		intermediateCoins = totalCoinsOfPlayer;
		totalCoinsOfPlayer_Text = gameObject.GetComponent<Text>();

		totalCoinsOfPlayer_Flag = false;
		DetectBus ();
	

		//Route text
		if(LevelSelection.levelIndex <=8){
			routeText.text = " 0"+ (LevelSelection.levelIndex + 1);
		}
		else{
			routeText.text = " "+ (LevelSelection.levelIndex +1);
		}
		coinsCountOnce = false;
	}


	//function to get bus object
	void DetectBus(){
		try{
			Bus = GameObject.FindGameObjectWithTag("Bus");
			bus_Script = Bus.gameObject.GetComponent<BusMovement>();//damage cost
			
		}
		catch(System.Exception){
			Invoke("DetectBus", 0f);
		}
	}
	// Update is called once per frame
	void Update () {
		// if level is completed
		if (LevelComplete.levelCompleted && !incomeCalculated)
		{
			//calculating totalIncome of player
			DamageCost = (int)(bus_Script.BusDamage_Cost * (1 - (DamageMetre.currentDamge / DamageMetre.TotalDamage_Allowed))); //damage formula
			totalIncomeOfPlayer = totalIncomeOfLevel[LevelSelection.levelIndex] - DamageCost;//income calculation formula
			
			if (totalIncomeOfPlayer < 0)
			{
				totalIncomeOfPlayer = 0;//if income is negative make it zero
			}
			
			totalCoinsOfPlayer = totalCoinsOfPlayer + totalIncomeOfPlayer;
			
			PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", totalCoinsOfPlayer);
			
					if(highestIncomeEarn <= totalIncomeOfPlayer){
						PlayerPrefs.SetInt("mountainRide_highestIncomeEarnOfLevel" + LevelSelection.levelIndex.ToString (), totalIncomeOfPlayer);
					}
			incomeCalculated = true;
		}

		//if game over
		else if (GameOver.gameOver && !incomeCalculated)
		{
			DamageCost = bus_Script.BusDamage_Cost;//damage cost
			totalCoinsOfPlayer = totalCoinsOfPlayer - DamageCost;//subtract damage cost from total coins of player
			
			if (totalCoinsOfPlayer < 0)
			{
				totalCoinsOfPlayer = 0;
			}
			PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", totalCoinsOfPlayer);
			
			incomeCalculated = true;
			
			totalCoinsOfPlayer_Flag = true;
		}

		//EXTRA ANIMATION TO SHOW FROM 10 OF PREVIOUS COIN TO GO UP AND DOWN AS NEW BALANCE ISSUE. 10 PER SECOND, REDUCED CASH TO SHOW UP AS)
			if(!coinsCountOnce && totalCoinsOfPlayer_Flag){
			
			intermediateCoins = totalCoinsOfPlayer - 10; //finding old cash balance 
			coinsCountOnce = true;
				if(intermediateCoins <= 0){
					intermediateCoins = 0;
				}
		}

			//COUNTING CASH UP AND DOWN
			if(intermediateCoins < totalCoinsOfPlayer && totalCoinsOfPlayer_Flag){
				intermediateCoins ++;
		}
			else if(intermediateCoins > totalCoinsOfPlayer && totalCoinsOfPlayer_Flag){
				intermediateCoins --;
		}

			//SEETING TEXT ON UI
		totalCoinsOfPlayer_Text.text = intermediateCoins.ToString();//seting total coins to display on screen

		

	}
}
