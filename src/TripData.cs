/*
 * Holds a public integer array, tripValue, with no behaviour of its own.
 */
using UnityEngine;

public class TripData : MonoBehaviour {
	public int[] tripValue;
}
