/*
 * Plays game audio through three sources: Looper for background music picked by index from BGz,
 * OneShotLooper for one assignable clip that can be toggled, and this object's own AudioSource,
 * required by the attribute, for overlapping one-shot effects. The Random methods choose one clip
 * from a fixed set with equal chance and route it through PlayOneShots. Sound and music switches
 * set source volume to 0 or 1 rather than stopping playback, so muted clips keep running silently.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : Singleton<SoundManager>
{
    [Header("Audio Sources")]
    [Space(5)]
    public AudioSource Looper;
    public AudioSource OneShotLooper;

    [Space(5)]
    [Header("BG Sounds")]
    [Space(5)]
    public AudioClip[] BGz;

    [Space(5)]
    [Header("OneShot Sounds")]
    [Space(5)]
    public AudioClip intro;
    public AudioClip awakening;
    public AudioClip bossIntro;
    public AudioClip SparkOne;
    public AudioClip SparkTwo;
    public AudioClip SparkThree;
    public AudioClip gettingDamgeOne;
    public AudioClip gettingDamgeTwo;
    public AudioClip gettingDamgeThree;
    public AudioClip enemyOne;
    public AudioClip enemyTwo;
    public AudioClip enemyThree;
    public AudioClip enemyFour;
    public AudioClip bossMinionOne;
    public AudioClip bossMinionTwo;
    public AudioClip greedDefeated;
    public AudioClip greedPrevail;
    public AudioClip sheild;
    public AudioClip loading;
    public AudioClip buttonPlay;
    public AudioClip buttonNext;
    public AudioClip popUp;


    public AudioClip arrogance;
    public AudioClip ego;
    public AudioClip envy;
    public AudioClip fear;
    public AudioClip greed;
    public AudioClip hatered;
    public AudioClip misery;
    public AudioClip vengence;
    public AudioClip notOverYet;
    public AudioClip SonicBoom;
    public AudioClip EnevyBoomAttack;
    public AudioClip envyIntro;
    public AudioClip envyDefeated;
    public AudioClip envyPrevail;
    public AudioClip skipEndingIntro;
    public AudioClip sheildBroken;

    public void PlayBackGround(int index)
    {
        // The index must be inside BGz; an out-of-range index throws before Looper's clip is
        // changed.
        Looper.clip = BGz[index];
        Looper.Play();
    }

    public void PlayOneShotLooper(AudioClip toPlay)
    {
        // Assigning a clip and calling Play restarts OneShotLooper from the beginning, cutting off
        // whatever it was playing.
        OneShotLooper.clip = toPlay;
        OneShotLooper.Play();
    }

    public void RandomSparkPlay()
    {
        // Integer Random.Range excludes the upper bound, so this yields 0, 1 or 2, each a third of
        // the time.
        int random = Random.Range(0, 3);
        if (random == 0)
            PlayOneShots(SparkOne);
        else if (random == 1)
            PlayOneShots(SparkTwo);
        else
            PlayOneShots(SparkThree);

    }

    public void RandomDamgeThree()
    {
        int random = Random.Range(0, 3);
        if (random == 0)
            PlayOneShots(gettingDamgeOne);
        else if (random == 1)
            PlayOneShots(gettingDamgeTwo);
        else
            PlayOneShots(gettingDamgeThree);
    }

    public void RandomEnemyKill()
    {
        // Yields 0 to 3; 2 maps to enemyFour and 3 to enemyThree, so each of the four clips still
        // gets a quarter.
        int random = Random.Range(0, 4);
        if (random == 0)
            PlayOneShots(enemyOne);
        else if (random == 1)
            PlayOneShots(enemyTwo);
        else if (random == 2)
            PlayOneShots(enemyFour);
        else
            PlayOneShots(enemyThree);
    }

    public void RandomBossMinion()
    {
        // Yields 0 or 1, an even split between the two minion clips.
        int random = Random.Range(0, 2);
        if (random == 0)
            PlayOneShots(bossMinionOne);
        else
            PlayOneShots(bossMinionTwo);
    }
    //***************These functions are to play oneshot sounds like clicks****************************
    public void PlayOneShots(AudioClip toPlay)
    {
        // PlayOneShot layers the clip over whatever this source is already playing, so rapid
        // clicks overlap instead of cutting each other off.
        GetComponent<AudioSource>().PlayOneShot(toPlay);
    }
    //***************These functions are to play oneshot sounds like clicks****************************

    public void SoundOff()
    {
        // Mutes the effects source and OneShotLooper while leaving both playing; Looper music is
        // untouched, and SoundOn restores volume 1.
        GetComponent<AudioSource>().volume = 0;
        OneShotLooper.GetComponent<AudioSource>().volume = 0;
    }

    public void SoundOn()
    {
        GetComponent<AudioSource>().volume = 1;
        OneShotLooper.GetComponent<AudioSource>().volume = 1;
    }

    public void MusicOff()
    {
        // Only the background music source is muted here.
        Looper.GetComponent<AudioSource>().volume = 0;
    }

    public void MusicOn()
    {
        Looper.GetComponent<AudioSource>().volume = 1;
    }

    public void PlayToggleForOneShotSloop(AudioClip clips)
    {
        // With a clip, each call flips OneShotLooper: it stops if something is playing, otherwise
        // it starts the given clip. A different clip passed while playing therefore stops playback
        // instead of switching. Null always stops.
        if (clips != null)
        {
            if (OneShotLooper.isPlaying)
                OneShotLooper.Stop();
            else
            {
                OneShotLooper.clip = clips;
                OneShotLooper.Play();
            }
        }
        else
        {
            OneShotLooper.Stop();
        }
    }
    public void StopBgs()
    {
        Looper.Stop();
    }

    public void StopLopper()
    {
        // Stops the toggled clip and any one-shots on this object's source, while Looper music
        // keeps playing.
        OneShotLooper.Stop();
        GetComponent<AudioSource>().Stop();
    }
}
