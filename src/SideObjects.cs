/*
 * On start, activates the scene-side object groups for LevelSelection.levelIndex. Levels 2 and 3
 * share both of their groups, and so do levels 6 and 7.
 */
using UnityEngine;

public class SideObjects : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    //hardcoded level Index checking, if Level_6 and Level_7, only enable side objects of L6_L7
        if (LevelSelection.levelIndex == 2 || LevelSelection.levelIndex == 3)
        {
            level[2].SetActive(true);
            level[3].SetActive(true);
        }

        else if (LevelSelection.levelIndex ==6 || LevelSelection.levelIndex == 7)
        {
            level[6].SetActive(true);
            level[7].SetActive(true);
        }

        else
        {
            // Any other index needs a matching entry in level, or the lookup throws.
            level[LevelSelection.levelIndex].SetActive(true);
        }
	}
    public GameObject[] level;
	// Update is called once per frame
	void Update () {
	}
}
