using UnityEngine;

public class OneShotAudioPlay : MonoBehaviour
{
    //  One shot audio function manager

	public AudioSource[]  audioSources; // reference audio sources in bus    
    
    public AudioClip Brake;                // brake audio clip

    public AudioClip Impact;               // bus impact clip

    public AudioClip OffTrack;            // off track audio clip

    public AudioClip engineBreakDown;     // engine breakdown audio clip

    public AudioClip explosion;           // explosion audio clip

    public AudioClip ScreenChange_Sound;  // Screen change on and off audio clip

    public AudioClip popUp_Sound;         // popup audio clip

    private bool Brake_flag;
    private bool OffTyre_Flag;

    void Start()
    {
        audioSources = GetComponents<AudioSource>();

        if (Application.loadedLevelName.Equals("LevelSelection") || Application.loadedLevelName.Equals("BusSelection"))
        {
            ScreenSound_Change();
        }
    }

    //  This function is mainly used for brake sounds
    public void Brake_Func()
    {
        if (BusMovement.braked)
        {
            if (!Brake_flag)
            {
                if (!AudioController.audioMute)
                {
                    audioSources[0].PlayOneShot(Brake, 1f);
                }
                Brake_flag = true;
                print("Hello");
            }
        }
        else if(!BusMovement.braked)
        {
            Brake_flag = false;
        }
    }

    //  This function is used to play bus impact sounds
    public void ImpactSound(float impactValue)
    {
        if (!AudioController.audioMute)
        {
            audioSources[0].PlayOneShot(Impact, 1f);
        }
    }

    //  This function is used to play off track sound
    public void OffTrack_Func(float volume)
    {
            if(!OffTyre_Flag)
            {
                if (!AudioController.audioMute)
                {
                    audioSources[1].PlayOneShot(OffTrack, volume);
                }
                Invoke("OffTyreTrackFlag_Func",3.99f);
                OffTyre_Flag = true;    
            }
    }

    private void OffTyreTrackFlag_Func()
    {
        OffTyre_Flag = false;
    }

    //  This function is used to play explosion sound
    public void explosionSound_Func()
    {
        if (!AudioController.audioMute)
        {
            audioSources[0].PlayOneShot(explosion, 1f);
        }
    }

    //  This function is mainly used to play engine breakdown sound
    public void engineBreakDown_Func()
    {
        if (!AudioController.audioMute)
        {
            audioSources[0].PlayOneShot(engineBreakDown, 1f);
        }
    }

    //  This fuction is used to play for screen change button
    public void ScreenSound_Change()
    {
        if (!AudioController.audioMute)
        {
            audioSources[0].PlayOneShot(ScreenChange_Sound, 1f);
        }
    }

    //  This fucntion is use to play for popup sound
    public void PopUp_Sound_Func()
    {
        if (!AudioController.audioMute)
        {
            audioSources[0].PlayOneShot(popUp_Sound, 1f);
        }
    }
}
