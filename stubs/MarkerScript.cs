// Stand-in for the road marker of a road-building asset: it only holds the settings of the road
// object that the marker belongs to, which the road surface reads.
using UnityEngine;

public class MarkerScript : MonoBehaviour
{
	public MarkerObjectScript objectScript;
}

public class MarkerObjectScript : MonoBehaviour
{
	public int materialType;
	public float surfaceOpacity = 1;
}
