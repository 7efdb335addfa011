/*
 * Plays the intro sequence: the heading stays up for 2.5 s, then a coroutine fades the upper layer
 * out, reveals eight word images two at a time with a sound for each, and swaps the figure's two
 * sprite animations between pairs. When the sequence ends, the upper layer fades back, the second
 * text and the Next button appear, and Next pushes the start scene. Start schedules
 * HeadingDisappear, and HeadingDisappear launches the coroutine. Update spins four rings for the
 * whole time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Intro : BaseMenu {

    public GameObject ringOne;
    public GameObject ringTwo;
    public GameObject ringThree;
    public GameObject ringFour;
    public GameObject[] wordsArray;
    public GameObject UpperLayer;
    public GameObject text;
    public GameObject textTwo;
    public GameObject ButtonSkip;
    public GameObject ButtonNext;
    public GameObject sufi;

    // Use this for initialization
    void Start () {
        Singleton<SoundManager>.Instance.StopBgs();
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.intro);
        // Assumes wordsArray holds at least eight entries; each fades to transparent in 0.1 s so
        // ShowWord can fade it back in later.
        for (int i = 0; i < 8; i++)
        {
            wordsArray[i].GetComponent<Image>().CrossFadeAlpha(0.0f, 0.1f, false);
        }
        // HeadingDisappear is also public, so it can run before this timer fires.
        Invoke("HeadingDisappear", 2.5f);
    }

    /// <summary>
    /// From start to the Next button: 0.5 + 2 + seven 2 s waits + 1 + 1 = 18.5 s.
    /// </summary>
    IEnumerator WaitAndPrint()
    {
        UpperLayer.GetComponent<Image>().CrossFadeAlpha(0.0f, 1.0f, false);
        yield return new WaitForSeconds(0.5f);
        text.SetActive(false);
        ButtonSkip.SetActive(false);
        // Indices refer to the order of SpriteAnimation components on sufi, so it needs at least
        // two of them.
        SwitchAnimation(1, 0);
        yield return new WaitForSeconds(2);

        ShowWord(0);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.arrogance);
        yield return new WaitForSeconds(2);
        ShowWord(1);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.ego);
        yield return new WaitForSeconds(2);

        SwitchAnimation(0, 1);
        ShowWord(2);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.envy);
        yield return new WaitForSeconds(2);
        ShowWord(3);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.fear);
        yield return new WaitForSeconds(2);

        SwitchAnimation(1, 0);
        ShowWord(4);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.greed);
        yield return new WaitForSeconds(2);
        ShowWord(5);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.hatered);
        yield return new WaitForSeconds(2);

        SwitchAnimation(0, 1);
        ShowWord(6);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.misery);
        yield return new WaitForSeconds(2);
        ShowWord(7);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.vengence);
        // Only a 1 s wait after the last word, since the closing fade follows straight away.
        yield return new WaitForSeconds(1);

        SwitchAnimation(1, 0);
        // Fades over 1.5 s while textTwo appears after 1 s, so the text shows before the fade
        // completes.
        UpperLayer.GetComponent<Image>().CrossFadeAlpha(1.0f, 1.5f, false);
        yield return new WaitForSeconds(1);
        textTwo.SetActive(true);
        ButtonSkip.SetActive(false);
        ButtonNext.SetActive(true);
    }

    void ShowWord(int index)
    {
        wordsArray[index].GetComponent<Image>().CrossFadeAlpha(1.0f, 1.0f, false);
    }

    void SwitchAnimation(int playIndex, int resetIndex)
    {
        // Starts one animation and rewinds the other, so the next swap begins from its first
        // frame.
        SpriteAnimation[] animations = sufi.GetComponents<SpriteAnimation>();
        animations[playIndex].Play();
        animations[resetIndex].ResetToBeginning();
    }

    public void HeadingDisappear()
    {
        // Clears the pending 2.5 s timer, so an early call doesn't start the coroutine a second
        // time.
        CancelInvoke("HeadingDisappear");
        // Started by name, so the string has to match the coroutine method exactly.
        StartCoroutine("WaitAndPrint");
    }

    // Update is called once per frame
    void Update () {
        // Degrees per second around Z; the ring pairs turn in opposite directions at 5 and 3.
        ringOne.transform.Rotate(0, 0, 5f * Time.deltaTime);
        ringTwo.transform.Rotate(0, 0, -5f * Time.deltaTime);
        ringThree.transform.Rotate(0, 0, 3f * Time.deltaTime);
        ringFour.transform.Rotate(0, 0, -3f * Time.deltaTime);
    }

    public void OnNextButtonPress()
    {
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.StartScene);
    }
}
