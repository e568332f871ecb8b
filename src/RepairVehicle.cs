/*
 * Each frame, enables the repair button with its repair sprite while GarageDetector.enableRepair
 * is set. A click then resets the tagged bus's totalDamage_Allowed to its amountOfDamage_Allowed.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepairVehicle : MonoBehaviour 
{
	GameObject Bus;
	public Sprite[]repairSign;
	
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		try
		{
			Bus = GameObject.FindGameObjectWithTag("Bus");
			if(!(Bus.name.Equals(null)))
			{
			}
		}
		catch(System.Exception e)
		{
			//RepairBtn GameObject will Remove for the GameOver.
		}
		
		if(GarageDetector.enableRepair)
		{
			this.gameObject.GetComponent<Image>().sprite = repairSign[0];
			// OnMouseUp needs an enabled collider, so disabling it blocks repairs.
			this.gameObject.collider.enabled = true;
		}
		else
		{
			this.gameObject.GetComponent<Image>().sprite = repairSign[1];
			this.gameObject.collider.enabled = false;
		}
	}
	
	void OnMouseUp()
	{
		Bus.GetComponent<BusMovement>().totalDamage_Allowed = Bus.GetComponent<BusMovement>().amountOfDamage_Allowed;	
	}
}
