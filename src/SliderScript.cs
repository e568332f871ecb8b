/*
 * Runs a slide-out settings drawer for touch screens. Each frame DetectTouch raycasts the single
 * active touch into the scene. Dragging the arrow moves the drawer to the finger's height, while
 * taps on named colliders swap pressed sprites, toggle sound, music or the steering side, show the
 * info panel and change scenes. On release the drawer eases to one of its two rest positions and
 * the stretch arrow follows it back. Update shows the next-scene button only when the selected bus
 * is owned or the chosen level is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;


public class SliderScript : MonoBehaviour {
    /// <summary>
    ///  FOR MOBILE UI PURPOSE ONLY
    /// </summary>
    GameObject slideArrowStrechable;   //working

    public Camera camera;   //working

    Touch[] myTouch;    //working

    /// <summary>
    /// Holds Input.touchCount while exactly one touch is down, and 0 otherwise.
    /// </summary>
    int TouchCount;   // coutng the number of Touch, cll in update to make sure it is up to dat

    /// <summary>
    /// Set when a touch lands on the SlideArrow collider and cleared when no single touch is down.
    /// While it is set, the drawer follows the finger.
    /// </summary>
    public bool CanSlide;  //working  // call function if touch is on the gameObject with certain tag

    /// <summary>
    /// Remembers that a drag took place, so the pop-up sound plays once on release.
    /// </summary>
    bool CanSlide_Flag; 

   /// <summary>
   /// Holds the touch's world-space y, which becomes the drawer's local y. It is reset to 0 when
   /// the touch ends.
   /// </summary>
   public float deltaPosChange_Y;   // to get the change in position

    /// <summary>
    /// With the defaults -3 and -4.66 this is -3.83, the line that decides whether a released
    /// drawer settles at maxPosition_Y or at minPosition_Y.
    /// </summary>
    float midPoint_Y;    // mid value bw max and minimu value of arrows y local position

    public float maxPosition_Y = -3f;      // initial position of slider when started y = -3
    public float minPosition_Y = -4.66f;   // final position of slider when started y = -4.66

    /// <summary>
    /// True when no single touch is down, letting CheckLimit pull an overshooting drawer back
    /// inside its range.
    /// </summary>
    bool checkLimitFlag = true;   // first SET false in update, then have to do this thing 
    /// <summary>
    /// CREDITS View Script Variables
    /// </summary>
    Transform About;
    Transform Controls;
    Transform Dots;
    Transform Audio;
    Transform Music;
    Transform nextScene;
    Transform BackScene;

    public Sprite[] About_Sprite;
    public Sprite[] right_Controls_Sprite;
    public Sprite[] left_Controls_Sprite;
    public Sprite[] Dots_Sprite;
    public Sprite[] Audio_Sprite;
    public Sprite[] Music_Sprite;
    public Sprite[] nextScene_Sprite;

    /// <summary>
    /// Static, so the chosen steering side stays set across scene loads. It is not written to
    /// PlayerPrefs here.
    /// </summary>
    public static bool rightSteer = false;
    /// <summary>
    /// True while a single touch hits any collider, and false once the touch ends.
    /// </summary>
    public static bool dontMoveCamera = false;

    GameObject audioSource;

    public GameObject infoGameObject;

    /// <summary>
    /// Read once in Start, so progress saved later in this scene does not change which levels show
    /// the next button.
    /// </summary>
    int levelCompleted;

    // Use this for initialization
    void Start() {
        // An unset sound key reads as empty and leaves audio unmuted.
        if (MountainRideMemoryHandler.GetSoundMuted().Contains("YES"))
        {
            AudioController.audioMute = true;
        }
        else
        {
            AudioController.audioMute = false;
        }

          /// <summary>
          /// SET VARIABLE ONLY
          /// </summary>
          /// 
        slideArrowStrechable = GameObject.Find("SlideArrow_Strechable");
        audioSource = GameObject.Find("AudioSource");
        // Must be computed before the first release, because DetectDefaultPosition compares
        // against it.
        midPoint_Y = (maxPosition_Y + minPosition_Y) / 2f;

        // Relies on the drawer's child layout: child 0 holds About, Controls, Audio and Music in
        // that order, and child 1 holds the next and back buttons.
        About = transform.GetChild(0).transform.GetChild(0);
        Controls = transform.GetChild(0).transform.GetChild(1);
        Audio = transform.GetChild(0).transform.GetChild(2);
        Music = transform.GetChild(0).transform.GetChild(3);
        Dots = Controls.transform.GetChild(0);


        nextScene = transform.GetChild(1).transform.GetChild(0);
        BackScene = transform.GetChild(1).transform.GetChild(1);

        // The info panel starts hidden. Taps on About show it and InfoBack hides it.
        infoGameObject.SetActive(false);

        // Sprite index 1 shows the muted state and index 0 the audible one, here and in the
        // toggles below.
        if (AudioController.audioMute)
            Audio.GetComponent<SpriteRenderer>().sprite = Audio_Sprite[1];
        else
            Audio.GetComponent<SpriteRenderer>().sprite = Audio_Sprite[0];

        if (AudioController.musicMute)
            Music.GetComponent<SpriteRenderer>().sprite = Music_Sprite[1];
        else
            Music.GetComponent<SpriteRenderer>().sprite = Music_Sprite[0];
        
        levelCompleted = MountainRideMemoryHandler.GetLevelCrossed();
    }

    // Update is called once per frame
    void Update() {
        DetectTouch();    // working
        // Runs before the hard clamp below, so the eased position is then limited to a local y of
        // -4.9 to -2.13.
        if (checkLimitFlag) CheckLimit();    // working

        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Clamp(transform.localPosition.y, -4.9f, (-2.13f)), transform.localPosition.z);
        // The steering icon and its dots are redrawn from rightSteer every frame, replacing
        // sprites set during touch handling.
        if (rightSteer)
        {
            
            Controls.GetComponent<SpriteRenderer>().sprite = right_Controls_Sprite[0];
            Dots.GetComponent<SpriteRenderer>().sprite = Dots_Sprite[0];
        }
        else
        {
            Controls.GetComponent<SpriteRenderer>().sprite = left_Controls_Sprite[0];
            Dots.GetComponent<SpriteRenderer>().sprite = Dots_Sprite[1];
        }

        if (Application.loadedLevelName.Equals("BusSelection"))
        {
            // Bus 0 is always available. Buses 1 to 4 need the matching Bus2 to Bus5 purchase flag
            // to contain "YES".
            if (BusSelection.BusIndex == 0)
            {
                nextScene.gameObject.SetActive(true);
            }
            else if (BusSelection.BusIndex == 1)
            {
                if (MountainRideMemoryHandler.GetBus2Purchased().Contains("YES"))
                {
                    nextScene.gameObject.SetActive(true);
                }
                else
                {
                    nextScene.gameObject.SetActive(false);
                }
            }
            else if (BusSelection.BusIndex == 2)
            {
                if (MountainRideMemoryHandler.GetBus3Purchased().Contains("YES"))
                {
                    nextScene.gameObject.SetActive(true);
                }
                else
                {
                    nextScene.gameObject.SetActive(false);
                }
            }
            else if (BusSelection.BusIndex == 3)
            {
                if (MountainRideMemoryHandler.GetBus4Purchased().Contains("YES"))
                {
                    nextScene.gameObject.SetActive(true);
                }
                else
                {
                    nextScene.gameObject.SetActive(false);
                }
            }
            else if (BusSelection.BusIndex == 4)
            {
                if (MountainRideMemoryHandler.GetBus5Purchased().Contains("YES"))
                {
                    nextScene.gameObject.SetActive(true);
                }
                else
                {
                    nextScene.gameObject.SetActive(false);
                }
            }

        }
        else
        {
            // With levelCompleted at 3, levels 0 to 3 show the next button and level 4 hides it.
            if (LevelSelection.levelIndex <= levelCompleted)
            {
                nextScene.gameObject.SetActive(true);
            }
            else
            {
                nextScene.gameObject.SetActive(false);
            }
        }
    }
    void DetectTouch()
    {
        // Exactly one touch counts; two or more fingers are handled like a release.
        if (Input.touchCount == 1) // get the number of touch, and then move in update to get info about current touch
        {
            TouchCount = Input.touchCount;
            myTouch = Input.touches;

            // Loop through for multiple touch
            for (int i = 0; i < TouchCount; i++)
            {
                ObjectDetection(myTouch[i]);
                SlideFunction(myTouch[i]);

            }

            // Pauses the limit easing while the finger holds the drawer.
            checkLimitFlag = false;
        }
        else
        {
            TouchCount = 0;
            deltaPosChange_Y = 0;   // removing from cavriable coz no touch at the moment
            CanSlide = false;

            checkLimitFlag = true;

            // Release path: the stretch arrow and the drawer ease back one step each frame until
            // another touch begins.
            ResetStrechArrowPosition();
            DetectDefaultPosition();
            dontMoveCamera = false;

            if (CanSlide_Flag)
            {
                audioSource.GetComponent<OneShotAudioPlay>().PopUp_Sound_Func();
                CanSlide_Flag = false;
            }
        }


    }
    void ObjectDetection(Touch myTouch)
    {
        // A 3D physics raycast, so buttons need colliders and are matched by game-object name.
        Ray raytoMove = camera.ScreenPointToRay(myTouch.position);
        RaycastHit hitToMove;

        if (Physics.Raycast(raytoMove, out hitToMove, Mathf.Infinity))     // higher the value of infinity, higher the distance of ray on which recognation will occur
        {
            dontMoveCamera = true;

            // Hitting the arrow starts a drag, and the drawer moves in SlideFunction during the
            // same frame.
            if (hitToMove.collider.gameObject.name.Equals("SlideArrow"))
            {
                CanSlide = true;
                CanSlide_Flag = true;
            }
            else if (hitToMove.collider.gameObject.name.Equals("About"))
            {
                if (myTouch.phase == TouchPhase.Began)
                {
                    About.GetComponent<SpriteRenderer>().sprite = About_Sprite[1];
                }
                else if (myTouch.phase == TouchPhase.Ended)
                {
                    About.GetComponent<SpriteRenderer>().sprite = About_Sprite[0];
                }
                // Shown on every frame of the touch, not just when it ends.
                infoGameObject.SetActive(true);
            }
            else if (hitToMove.collider.gameObject.name.Equals("Controls"))
            { 
                if (myTouch.phase == TouchPhase.Began)
                {
                    if (!rightSteer)
                    {
                        Controls.GetComponent<SpriteRenderer>().sprite = left_Controls_Sprite[1];
                    }
                    else
                    {
                       Controls.GetComponent<SpriteRenderer>().sprite = right_Controls_Sprite[1];
                    }
                }
                else if (myTouch.phase == TouchPhase.Ended)
                {
                    // On release the sprites are set for the side being switched to, then
                    // rightSteer flips.
                    if (!rightSteer)
                    {
                        Controls.GetComponent<SpriteRenderer>().sprite = right_Controls_Sprite[0];
                        Dots.GetComponent<SpriteRenderer>().sprite = Dots_Sprite[0];
                    }

                    else
                    {
                        Controls.GetComponent<SpriteRenderer>().sprite = left_Controls_Sprite[0];
                        Dots.GetComponent<SpriteRenderer>().sprite = Dots_Sprite[1];
                    }
                    print("Steeer");
              
                    rightSteer = !rightSteer;
                }

            }
            else if (hitToMove.collider.gameObject.name.Equals("Audio"))
            {
                if (myTouch.phase == TouchPhase.Ended)
                {
                    // Toggles only on TouchPhase.Ended, so one tap flips it once. The choice is
                    // saved as "YES" or "NO" and read back in Start.
                    AudioController.audioMute = !AudioController.audioMute;
                    if (AudioController.audioMute)
                    {
                        Audio.GetComponent<SpriteRenderer>().sprite = Audio_Sprite[1];
                        MountainRideMemoryHandler.SetSoundMuted("YES");
                    }
                    else
                    {
                        Audio.GetComponent<SpriteRenderer>().sprite = Audio_Sprite[0];
                        MountainRideMemoryHandler.SetSoundMuted("NO");
                    }
                }
            }
            else if (hitToMove.collider.gameObject.name.Equals("Music"))
            {
                if (myTouch.phase == TouchPhase.Ended)
                {
                    AudioController.musicMute = !AudioController.musicMute;
                    
                    if (AudioController.musicMute)
                    {
                        Music.GetComponent<SpriteRenderer>().sprite = Music_Sprite[1];
                        MountainRideMemoryHandler.SetMusicMuted("YES");
                    }
                    else
                    {
                        Music.GetComponent<SpriteRenderer>().sprite = Music_Sprite[0];
                        MountainRideMemoryHandler.SetMusicMuted("NO");
                    }
                }
            }
            else if (hitToMove.collider.gameObject.name.Equals("NextScene"))
            {
                if (myTouch.phase == TouchPhase.Began)
                {
                    nextScene.GetComponent<SpriteRenderer>().sprite = nextScene_Sprite[1];
                }
                else if (myTouch.phase == TouchPhase.Ended)
                {
                    nextScene.GetComponent<SpriteRenderer>().sprite = nextScene_Sprite[0];
                    // Scene changes set LoadingScreen.loadSceneName and then load LoadingScene.
                    // From LevelSelection the target is BusSelection, from BusSelection it is
                    // BusGameScene, and other scenes do nothing.
                    if (Application.loadedLevelName.Equals("LevelSelection"))
                    {
                        LoadingScreen.loadSceneName = "BusSelection";
                        Application.LoadLevel("LoadingScene");
                        Resources.UnloadUnusedAssets();
                        Resources.UnloadUnusedAssets();
                    }
                    else if (Application.loadedLevelName.Equals("BusSelection"))
                    {
                        LoadingScreen.loadSceneName = "BusGameScene";
                        Application.LoadLevel("LoadingScene");
                        Resources.UnloadUnusedAssets();
                    }
                }

            }
            else if (hitToMove.collider.gameObject.name.Equals("BackScene"))
            {
                if (myTouch.phase == TouchPhase.Began)
                {
                    BackScene.GetComponent<SpriteRenderer>().sprite = nextScene_Sprite[1];
                }
                else if (myTouch.phase == TouchPhase.Ended)
                {
                    BackScene.GetComponent<SpriteRenderer>().sprite = nextScene_Sprite[0];
                    
                    
                    // Back loads LevelSelection directly, without the loading scene.
                    Application.LoadLevel("LevelSelection");
                    Resources.UnloadUnusedAssets();
                }

            }
        }
    }

    // calculate change in delta_Y value if CanSlide is true, which is performed by function ObjectDetection
    void SlideFunction(Touch myTouch)
    {
        // Only drags that began on the arrow move the drawer.
        if (CanSlide)
        {
            /// calculating touch delta value from camera screenPoint to world point
            /// and z value would be affected, but only these two values will be effective upon movement

            deltaPosChange_Y = (camera.ScreenToWorldPoint(myTouch.position)).y;
            UpdateTransformPosition();
        }
    }
    void UpdateTransformPosition()
    {
        // The drawer takes the touch height directly, and Update's clamp then holds it between
        // -4.9 and -2.13.
        transform.localPosition = new Vector3(transform.localPosition.x, deltaPosChange_Y, transform.localPosition.z);

        // The stretch arrow moves in world space and is clamped to between -4.9 and 0.
        slideArrowStrechable.transform.position = new Vector3(slideArrowStrechable.transform.position.x,
                                                        Mathf.Clamp(deltaPosChange_Y, -4.9f, 0),
                                                        slideArrowStrechable.transform.position.z);
    }

    // Check the object is in local position if it should be moved back to original location
    void CheckLimit()
    {
        // Each call moves the drawer 10% of the remaining distance: from -2.5 toward -3 it goes to
        // -2.55.
        if (transform.localPosition.y > maxPosition_Y)
        {
             transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y,
                                                                                   maxPosition_Y, 0.1f), transform.localPosition.z);
        }


        else if (transform.localPosition.y < minPosition_Y)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y,
                                                                                   minPosition_Y, 0.1f), transform.localPosition.z);
        }


    }
    void DetectDefaultPosition()
    {
        // Below the midpoint the drawer eases toward minPosition_Y, otherwise toward
        // maxPosition_Y. At -3.5, which is above -3.83, it moves to -3.45.
        if (transform.localPosition.y < midPoint_Y)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y,
                                                                                   minPosition_Y, 0.1f), transform.localPosition.z);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y,
                                                                                  maxPosition_Y, 0.1f), transform.localPosition.z);
        }

    }

    // throw stretch arrow back and
    void ResetStrechArrowPosition()
    {
        // Halves the gap each frame toward a point 0.19 above the drawer's world position.
        slideArrowStrechable.transform.position = Vector3.Lerp(slideArrowStrechable.transform.position,
                                                                    new Vector3(transform.position.x,transform.position.y + 0.19f, transform.position.z),
                                                                            0.5f);
    }

    /// <summary>
    /// Public entry point that only hides the info panel.
    /// </summary>
    public void InfoBack()
    {
        infoGameObject.SetActive(false);
    }


}
