/*
 * Runs a main menu: on start it tweens the title and play button into place, sets them pulsing and
 * makes sure background music is playing. Escape slides a popup on screen, No slides it away, Yes
 * plays a click then quits, and other routines play a click before loading a scene or opening a
 * web page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Advertisements;

public class Main_Menu : MonoBehaviour
{
    public GameObject Title;
    public GameObject Play;
    public GameObject PopUp;

    // Start is called before the first frame update
    void Start()
    {
        // The slide waits 0.5 s; the scale tween below starts at once and, with -1 loops in Yoyo
        // mode, pulses between the current scale and 0.95 forever.
        Title.transform.DOMove(new Vector3(0.15f, 3.09f, 0), 0.5f).SetEase(Ease.Linear).SetDelay(0.5f);
        Title.transform.DOScale(new Vector3(0.95f, 0.95f, 0), 0.5f).SetEase(Ease.InBounce).SetLoops(-1, LoopType.Yoyo);

        // The 0.9 s delay brings the button in after the title.
        Play.transform.DOMove(new Vector3(0.156f, 0.988f, 0), 0.5f).SetEase(Ease.Linear).SetDelay(0.9f);
        Play.transform.DOScale(new Vector3(0.9f, 0.9f, 0), 0.5f).SetEase(Ease.OutBack).SetLoops(-1, LoopType.Yoyo);

        // Checking isPlaying stops the music from restarting when the scene is loaded again.
        if (GameObject.Find("Bg_Sound").GetComponent<AudioSource>().isPlaying == false)
        {
            GameObject.Find("Bg_Sound").GetComponent<AudioSource>().Play();
        }
    }

    IEnumerator Play1()
    {
        GameObject.Find("Click_S").GetComponent<AudioSource>().Play();
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        // The wait lets the click and particles show before loading build index 1 replaces this
        // scene.
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(1);
    }

    IEnumerator Policy()
    {
        GameObject.Find("Click_S").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        Application.OpenURL("http://www.studio.example/privacy-policy");
    }

    void No()
    {
        PopUp.transform.DOMove(new Vector3(-7, 0, 0), 0.2f).SetEase(Ease.Linear);
    }

    IEnumerator Yes()
    {
        GameObject.Find("Click_S").GetComponent<AudioSource>().Play();
        // The short wait lets the click be heard before quitting.
        yield return new WaitForSeconds(0.2f);
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so a held key starts one tween.
        // No moves the popup back to x = -7.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PopUp.transform.DOMove(new Vector3(-0.03f, 0, 0), 0.2f).SetEase(Ease.Linear);
        }
    }
}
