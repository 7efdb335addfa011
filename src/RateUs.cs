/*
 * Rate prompt that loops four word images forever, fading each one in and back out in turn. The
 * tick opens the store page and the cross pops the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RateUs : BaseMenu {

    public GameObject For, The, Next, Venture;

    // Use this for initialization
    void Start()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.popUp);
        // A near-instant fade to transparent, so every word starts hidden and the coroutine can
        // fade it in.
        For.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
        The.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
        Next.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);
        Venture.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.01f, false);

        StartCoroutine("WaitAndPrint");
    }

    /// <summary>
    /// Each word takes 1 s to fade in, then 1 s to fade out; one pass is nine 1 s waits, so 9 s.
    /// </summary>
    IEnumerator WaitAndPrint()
    {
        yield return new WaitForSeconds(1);
        For.GetComponent<Image>().CrossFadeAlpha(1.0f, 1.0f, false);
        yield return new WaitForSeconds(1);
        For.GetComponent<Image>().CrossFadeAlpha(0.0f, 1.0f, false);
        yield return new WaitForSeconds(1);
        The.GetComponent<Image>().CrossFadeAlpha(1.0f, 1.0f, false);
        yield return new WaitForSeconds(1);
        The.GetComponent<Image>().CrossFadeAlpha(0.0f, 1.0f, false);
        yield return new WaitForSeconds(1);
        Next.GetComponent<Image>().CrossFadeAlpha(1.0f, 1.0f, false);
        yield return new WaitForSeconds(1);
        Next.GetComponent<Image>().CrossFadeAlpha(0.0f, 1.0f, false);
        yield return new WaitForSeconds(1);
        Venture.GetComponent<Image>().CrossFadeAlpha(1.0f, 1.0f, false);
        yield return new WaitForSeconds(1);
        Venture.GetComponent<Image>().CrossFadeAlpha(0.0f, 1.0f, false);
        yield return new WaitForSeconds(1);
        // Restarts itself by name after each pass, so it keeps looping until the object is
        // disabled or destroyed.
        StartCoroutine("WaitAndPrint");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTickButtonPress()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.storygame");
    }

    public void OnCrossButtonPress()
    {
        Singleton<MenuManager>.Instance.PopMenu();
    }
}
