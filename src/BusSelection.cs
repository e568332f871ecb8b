/*
 * Slides a row of buses sideways to show the one at BusIndex and loads the driving scene when one
 * is chosen. OnGUI consumes the static moveLeft, moveRight and selectBus flags set by other code,
 * shifting every target x by 50 and keeping BusIndex within 0 to 4. Update then eases each bus 10%
 * of the remaining gap toward its target per frame.
 */
using UnityEngine;

public class BusSelection : MonoBehaviour {

	public Transform[] Buses;
	public static int BusIndex;
	public static bool moveRight;
	public static bool moveLeft;
	public static bool selectBus;

	/// <summary>
	/// Sized for the five buses that BusIndex 0 to 4 allows.
	/// </summary>
	float[] new_X_Position = new float[5];

	// Use this for initialization
	void Start () 
	{
		BusIndex = 0;

		for(int i = 0; i < Buses.Length; i++)
		{
			new_X_Position[i] = Buses[i].transform.position.x;
		}

		moveLeft = moveRight = false;	
	}
	

	void Update () 
	{
		for(int i = 0; i < Buses.Length; i++)
		{
			Vector3 target = new Vector3(new_X_Position[i], Buses[i].transform.position.y, Buses[i].transform.position.z);
			Buses[i].transform.position = Vector3.Lerp(Buses[i].transform.position, target, 0.1f);
		}
	}

	void OnGUI()
	{
		if (moveLeft)
		{
			if (BusIndex > 0)
			{
				BusIndex--;

				for(int i = 0; i < Buses.Length; i++)
				{

					new_X_Position[i] = new_X_Position[i] - 50f;
				}
			}

			moveLeft = false;
		}

		if (moveRight)
		{
			if (BusIndex < 4)
			{
				BusIndex++;

				for(int i = 0; i < Buses.Length; i++)
				{
					new_X_Position[i] = new_X_Position[i] + 50f;
				}
			}

			moveRight = false;
		}

		if(selectBus)
		{
			Application.LoadLevel("BusGameScene");
			Resources.UnloadUnusedAssets();
			selectBus = false;
		}
	}
	
}
