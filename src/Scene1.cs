/*
 * Runs one step-by-step cooking scene in which ingredients are poured in turn, a mixer is run, a
 * progress bar fills and three stars appear before moving to the next scene. Each pour coroutine
 * animates one ingredient and then adds Drag to the next one (Oil, Oil2, Powder, Strach, Salt), so
 * only one ingredient is draggable at a time and the order is fixed. After the salt, a choice
 * between Spoon and Image is stored in GameManager.Instance.Select_One, which sets how fast the
 * bar fills. GameManager.Instance.Fill_Bar is the shared switch: Play_Anim sets it false so Update
 * fills the bar, and Stop_It and Next1 set it true to halt filling.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene1 : MonoBehaviour
{
    public GameObject Oil;
    public GameObject Oil2;
    public GameObject Powder;
    public GameObject Strach;
    public GameObject Acid;

    public GameObject Ind;
    public GameObject Cap;
    public GameObject Salt;
    public GameObject Strip;

    public GameObject Spoon;
    public GameObject Machine;
    public GameObject Bg2;
    public GameObject BarBg;

    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;

    public float Fill;

    // Start is called before the first frame update

    void Start()
    {
        // Fill_Bar starts true so Update leaves the bar alone until Play_Anim clears it, and
        // Select_One starts at 0 so the slower fill rate applies unless Click_One(1) is called.
        Fill = 0.0f;
        GameManager.Instance.Fill_Bar = true;
        GameManager.Instance.Select_One = 0;

        // The tween yoyos forever between Ind's current scale and 0.9, giving a steady pulse. The
        // pour coroutines move Ind instead of stopping this tween.
        Ind.transform.DOScale(new Vector3(.9f, .9f, 0f), .4f).SetEase(Ease.OutBack).SetLoops(-1, LoopType.Yoyo);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // GetKeyDown is true only on the frame the key goes down, so a held key goes back one
            // scene, not on through the scenes that load while it is held.
            SceneManager.LoadScene(0);
        }
        // A false Fill_Bar means the mixer is running, so the bar grows every frame and the stars
        // show as it passes each threshold.
        if (!GameManager.Instance.Fill_Bar)
        {
            BarBg.SetActive(true);
            // The step is added once per frame, so fill time depends on frame rate. From 0, with
            // Select_One 1 the bar reaches 0.96 after 120 frames (0.96 / 0.008). Any other value
            // takes 240 frames at 0.004.
            if (GameManager.Instance.Select_One == 1)
            {
                GameObject.Find("Bar").GetComponent<Image>().fillAmount += 0.008f;
            }
            else
            {
                GameObject.Find("Bar").GetComponent<Image>().fillAmount += 0.004f;
            }
            
            // Stars are only switched on here and never off, so once a threshold is passed the
            // star stays shown even while the bar is stopped.
            if (GameObject.Find("Bar").GetComponent<Image>().fillAmount >= .33f)
            {
                Star1.SetActive(true);
            }

            if (GameObject.Find("Bar").GetComponent<Image>().fillAmount >= .66f)
            {
                Star2.SetActive(true);
            }

            if (GameObject.Find("Bar").GetComponent<Image>().fillAmount >= .95f)
            {
                Star3.SetActive(true);
            }

            // Stopping at 0.96 sets Fill_Bar back to true, which ends filling just after the third
            // star appears at 0.95.
            if (GameObject.Find("Bar").GetComponent<Image>().fillAmount >= .96f)
            {
                GameManager.Instance.Fill_Bar = true;
            }
        }
    }

    IEnumerator Rotate_Oil()
    {
        // Sorting order 0 keeps the indicator from drawing over the pour. The indicator moves to a
        // new fixed spot and is drawn on top again (order 10) once the pour ends.
        Ind.GetComponent<Renderer>().sortingOrder = 0;
        Ind.transform.position = new Vector3(-1.03f, 3.27f, 0f);
        Oil.transform.DOMove(new Vector3(.33f, .93f, 0f), .3f).SetEase(Ease.Linear);
        // The rotation starts 0.2 s into the 0.3 s move, so the tilt overlaps the last part of the
        // slide toward the pour point.
        yield return new WaitForSeconds(.2f);
        Oil.transform.DORotate(new Vector3(0f, 0f, 100f), .4f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.4f);
        GameObject.Find("Particle_Oil").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Oil_S").GetComponent<AudioSource>().Play();
        // The fill level grows from its current scale to full over 4 s, after a 0.5 s delay, while
        // the particles and sound run.
        GameObject.Find("Oil_L").transform.DOScale(new Vector3(1f, 1f, 0f), 4f).SetEase(Ease.Linear).SetDelay(.5f);
        yield return new WaitForSeconds(4.3f);
        Oil.transform.DORotate(new Vector3(0f, 0f, 0f), .3f).SetEase(Ease.Linear);
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(.3f);
        Ind.GetComponent<Renderer>().sortingOrder = 10;
        // Adding Drag to Oil2 only after the pour finishes is what unlocks the next ingredient and
        // keeps the steps in order.
        Oil2.AddComponent<Drag>();
        // The empty container slides out to x -7.
        Oil.transform.DOMove(new Vector3(-7f, 1.3f, 0f), .3f).SetEase(Ease.Linear);
    }

    IEnumerator Rotate_Oil2()
    {
        Ind.GetComponent<Renderer>().sortingOrder = 0;
        Ind.transform.position = new Vector3(.24f, 3.08f, 0f);
        Oil2.transform.DOMove(new Vector3(.33f, .93f, 0f), .3f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.2f);
        Oil2.transform.DORotate(new Vector3(0f, 0f, 100f), .4f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.4f);
        GameObject.Find("Particle_Oil2").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Oil_S").GetComponent<AudioSource>().Play();
        GameObject.Find("Oil_L2").transform.DOScale(new Vector3(1.2f, 1.2f, 0f), 4f).SetEase(Ease.Linear).SetDelay(.5f);
        yield return new WaitForSeconds(4.3f);
        Oil2.transform.DORotate(new Vector3(0f, 0f, 0f), .3f).SetEase(Ease.Linear);
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(.3f);
        Ind.GetComponent<Renderer>().sortingOrder = 10;
        // Powder is unlocked only after Oil2 has poured, keeping the order Oil, Oil2, Powder.
        Powder.AddComponent<Drag>();
        Oil2.transform.DOMove(new Vector3(-7f, 1.3f, 0f), .3f).SetEase(Ease.Linear);
    }

    IEnumerator Rotate_Powder()
    {
        Ind.GetComponent<Renderer>().sortingOrder = 0;
        Ind.transform.position = new Vector3(1.78f, 3.29f, 0f);
        Powder.transform.DOMove(new Vector3(.33f, .93f, 0f), .3f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.2f);
        Powder.transform.DORotate(new Vector3(0f, 0f, 100f), .4f).SetEase(Ease.Linear);
        // The cap is hidden as the tilt begins, so the powder shows as opened while it pours.
        Cap.SetActive(false);
        yield return new WaitForSeconds(.4f);
        GameObject.Find("Particle_Powder").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Powder_S").GetComponent<AudioSource>().Play();
        GameObject.Find("Powder_L").transform.DOScale(new Vector3(.9f, 1f, 0f), 4f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(4.3f);
        Powder.transform.DORotate(new Vector3(0f, 0f, 0f), .3f).SetEase(Ease.Linear);
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(.3f);
        Ind.GetComponent<Renderer>().sortingOrder = 10;
        // Strach is unlocked once the powder has poured.
        Strach.AddComponent<Drag>();
        Powder.transform.DOMove(new Vector3(-7f, 1.3f, 0f), .3f).SetEase(Ease.Linear);
    }

    IEnumerator Rotate_Strach()
    {
        Ind.GetComponent<Renderer>().sortingOrder = 0;
        Ind.transform.position = new Vector3(2.17f, 1.53f, 0f);
        Strach.transform.DOMove(new Vector3(.33f, 1.65f, 0f), .3f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.2f);
        Strach.transform.DORotate(new Vector3(0f, 0f, 100f), .4f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.4f);
        GameObject.Find("Particle_Stra").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Powder_S").GetComponent<AudioSource>().Play();
        GameObject.Find("Strach_L").transform.DOScale(new Vector3(1f, 1f, 0f), 4f).SetEase(Ease.Linear).SetDelay(.5f);
        yield return new WaitForSeconds(4.3f);
        Strach.transform.DORotate(new Vector3(0f, 0f, 0f), .3f).SetEase(Ease.Linear);
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(.3f);
        Ind.GetComponent<Renderer>().sortingOrder = 10;
        // Salt is unlocked once Strach has poured.
        Salt.AddComponent<Drag>();
        Strach.transform.DOMove(new Vector3(-7f, 1.3f, 0f), .3f).SetEase(Ease.Linear);
    }

    IEnumerator Rotate_Salt()
    {
        Ind.GetComponent<Renderer>().sortingOrder = 0;
        Salt.transform.DOMove(new Vector3(-.80f, 1.65f, 0f), .3f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.4f);
        // Salt turns upside down in 0.1 s. The endless yoyo move then shakes it between y 1.65 and
        // 0.82.
        Salt.transform.DORotate(new Vector3(0f, 0f, 180f), .1f).SetEase(Ease.Linear);
        Salt.transform.DOMove(new Vector3(-.80f, 0.82f, 0f), .3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        yield return new WaitForSeconds(.4f);
        GameObject.Find("Particle_Salt").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Salt_S").GetComponent<AudioSource>().Play();
        GameObject.Find("Salt_L").transform.DOScale(new Vector3(1f, 1f, 0f), 2.5f).SetEase(Ease.Linear).SetDelay(.5f);
        yield return new WaitForSeconds(3.6f);
        // DOPause pauses the tweens running on the salt's transform, including the endless shake,
        // before it is turned back upright.
        Salt.transform.DOPause();
        Salt.transform.DORotate(new Vector3(0f, 0f, 0f), .3f).SetEase(Ease.Linear);
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(.3f);
        Salt.transform.DOMove(new Vector3(-7f, 1.3f, 0f), .3f).SetEase(Ease.Linear);
        // The bowl moves down and grows. Strip and Bg2 are then shown so the player can pick a
        // tool with Click_One.
        GameObject.Find("Bowl").transform.DOMove(new Vector3(0f, -.9f, 0f), .3f).SetEase(Ease.Linear);        
        GameObject.Find("Bowl").transform.DOScale(new Vector3(1.2f, 1.2f, 0f), .3f).SetEase(Ease.Linear);
        Strip.SetActive(true);
        Bg2.SetActive(true);
    }

    void Click_One(int a)
    {
        // The stored value sets the fill rate Update uses later: 1 doubles the per-frame step.
        GameManager.Instance.Select_One = a;

        // A choice of 1 slides Spoon into place, and any other value slides Image in instead.
        if (a == 1)
        {
            GameObject.Find("Spoon").transform.DOMove(new Vector3(1.73f, 1.71f, 0f), .3f).SetEase(Ease.Linear);
        }
        else
        {
            GameObject.Find("Image").transform.DOMove(new Vector3(.44f, .18f, 0f), .3f).SetEase(Ease.Linear);
        }
        // Hiding Strip and Bg2 closes the choice that Rotate_Salt opened.
        Strip.SetActive(false);
        Bg2.SetActive(false);
        GameObject.Find("Click_S").GetComponent<AudioSource>().Play();
    }

    public void Play_Animation()
    {
        // Next1 is only hooked up while Mix is the current clip, so nothing happens here if the
        // mixer was never started.
        if (GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().IsPlaying("Mix"))
        {
            // Assigning with = replaces any earlier handler, so repeated calls never queue Next1
            // more than once.
            GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().AnimationCompleted = Next1;
        }
        if (GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Paused)
        {
            GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Resume();
            GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().AnimationCompleted = Next1;
        }
    }

    /// <summary>
    /// Runs when the Mix clip completes and finishes the scene at once, whatever the bar had
    /// reached.
    /// </summary>
    void Next1(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        GameObject.Find("Clapping_S").GetComponent<AudioSource>().Play();
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        // Setting Fill_Bar to true before forcing the bar to 1 stops Update from adding to it
        // afterwards.
        GameManager.Instance.Fill_Bar = true;
        GameObject.Find("Bar").GetComponent<Image>().fillAmount = 1f;
        Star1.SetActive(true);
        Star2.SetActive(true);
        Star3.SetActive(true);
        // Removing Drag keeps the spoon from being dragged while it slides off to x 7.548, keeping
        // its current height.
        Destroy(GameObject.Find("Spoon").GetComponent<Drag>());
        GameObject.Find("Spoon").transform.DOMove(new Vector3(7.54817f, GameObject.Find("Spoon").transform.position.y, 0f), .8f).SetEase(Ease.Linear);
        GameObject.Find("Image").transform.DOMove(new Vector3(7.54817f, GameObject.Find("Image").transform.position.y, 0f), .8f).SetEase(Ease.Linear);
        // The Next button moves into view, opening the way to Click_Next.
        GameObject.Find("Next").transform.DOMove(new Vector3(2.36f, 2.9f, 0f), .4f).SetEase(Ease.Linear);
    }

    public void Play_Anim()
    {        
        // M1 is drawn at order 4 while running and returns to 7 in Stop_It.
        GameObject.Find("M1").GetComponent<Renderer>().sortingOrder = 4;

        GameObject.Find("M1").GetComponent<tk2dSpriteAnimator>().Play();
        // Full white with alpha 1 makes the mixing sprite fully visible and untinted.
        GameObject.Find("Mixing").GetComponent<tk2dSprite>().color = new Vector4(1, 1, 1, 1);
        // The first branch starts Mix fresh. The else branch is reached only while IsPlaying
        // reports Mix, so a clip paused by Stop_It resumes where it left off instead of
        // restarting.
        if (!GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().IsPlaying("Mix"))
        {
            GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Play();
            GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().AnimationCompleted = Next1;
        }
        else if (GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Paused)
        {
            GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Resume();
            GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().AnimationCompleted = Next1;
        }

        // Every child of Child drops to sorting order 0, so each child must have a Renderer. The
        // Find call runs again on every loop test.
        for(int i=0;i< GameObject.Find("Child").transform.childCount; i++)
        {
            GameObject.Find("Child").transform.GetChild(i).gameObject.GetComponent<Renderer>().sortingOrder = 0;
        }

        // Clearing Fill_Bar lets Update fill the bar while the mixer runs.
        GameManager.Instance.Fill_Bar = false;
        GameObject.Find("Grander_S").GetComponent<AudioSource>().Play();
    }

    public void Stop_It()
    {
        GameObject.Find("M1").GetComponent<tk2dSpriteAnimator>().Stop();
        GameObject.Find("M1").GetComponent<Renderer>().sortingOrder = 7;
        // Pausing instead of stopping keeps the Mix clip's position, so Play_Anim or
        // Play_Animation can resume it and Next1 still fires on completion.
        GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Pause();
        // Fill_Bar is set to true so the bar holds its level while the mixer is stopped.
        GameManager.Instance.Fill_Bar = true;
        GameObject.Find("Grander_S").GetComponent<AudioSource>().Stop();        
    }

    IEnumerator Click_Next()
    {
        GameObject.Find("Click_S").GetComponent<AudioSource>().Play();
        AdsHandler.Instance.ShowIntestitial();
        // The half-second wait gives the click sound and the ad call time to begin before the load
        // replaces the scene. Scene 2 is a build index.
        yield return new WaitForSeconds(.5f);
        SceneManager.LoadScene(2);
    }
}
