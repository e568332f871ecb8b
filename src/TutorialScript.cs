/*
 * Attachable behaviour whose Start and Update are empty and do nothing.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {



    }

    // Update is called once per frame
    void Update()
    {


    }

}
