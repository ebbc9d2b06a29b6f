/*
 * Keeps one SoundManager alive across scene loads. Background music goes through
 * gamePlayBGAudioSource, and short effects go through gameAudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

    //game play back ground sound source
    public AudioSource gamePlayBGAudioSource;
    //ui sound source like button click
    public AudioSource gameAudioSource;
    //clips references
    public AudioClip popSound, eatSound, buttonClickSound, gamePlaySound;
    //instance
    public static SoundManager instance;
	
	void Awake () {
        // A second copy destroys its own GameObject and returns before claiming instance, so the
        // first copy stays.
        if(instance != null) {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
	}

    public void playButtonClickSound()
    {
        // PlayOneShot lets several effect sounds overlap without stopping one another.
        gameAudioSource.PlayOneShot(buttonClickSound);
    }

    public void playGamePlaySound()
    {
        // Setting the clip and calling Play restarts the music from the beginning.
        gamePlayBGAudioSource.clip = gamePlaySound;
        gamePlayBGAudioSource.Play();
    }

    public void playPopSound()
    {
        gameAudioSource.PlayOneShot(popSound);
    }

    public void playEatSound()
    {
        gameAudioSource.PlayOneShot(eatSound);
    }  
}
