/*
 * Holds the game's ten sound clips behind a static instance set in Awake. Each public Play method
 * passes its clip to one private helper. The helper plays it as a one-shot on the shared
 * AudioSource only while C_Data's Sound setting is on, so muting needs no change to any caller.
 */
using UnityEngine;

public class C_Sound : MonoBehaviour
{
    public static C_Sound instance;

    public AudioSource audioSource;
    public AudioClip superBall;
    public AudioClip bombBall;
    public AudioClip colliderBall;
    public AudioClip rainbowBall;
    public AudioClip splashBall;
    public AudioClip verticalBall;
    public AudioClip crashWall;
    public AudioClip gameEnd;
    public AudioClip newScore;
    public AudioClip gameOver;

    private void Awake()
    {
        instance = this;
    }

    void Play(AudioClip clip)
    {
        if (C_Data.instance.Sound)
        {
            // PlayOneShot lets clips overlap instead of cutting off one that is still playing.
            audioSource.PlayOneShot(clip);
        }
    }

    public void PlaySuperBall() { Play(superBall); }
    public void PlayBombBall() { Play(bombBall); }
    public void PlayColliderBall() { Play(colliderBall); }
    public void PlayRainbowBall() { Play(rainbowBall); }
    public void PlaySplashBall() { Play(splashBall); }
    public void PlayVerticalBall() { Play(verticalBall); }
    public void PlayCrashWall() { Play(crashWall); }
    public void PlayGameEnd() { Play(gameEnd); }
    public void PlayNewScore() { Play(newScore); }
    public void PlayGameOver() { Play(gameOver); }
}
