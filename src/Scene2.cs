/*
 * Runs a colour-pouring step. Each bottle press either uncaps the bottle or pours the current
 * colour into the bowl, tinting a particle burst and stretching a drop sprite. The shared
 * GameManager.Instance.Count_Color indexes the colour array, the sprite array and the drop array
 * together, and it advances after each pour until the eighth colour. After that the mixer button
 * is enabled. Pressing it clears Do_Color, so Update fades the mixed sprite in frame by frame
 * before revealing Next.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class Scene2 : MonoBehaviour {

    public GameObject Bowl, Bottle, Cap;
    /// <summary>
    /// Counts presses on the current bottle: 0 means the cap is still on and 1 means the next press
    /// pours. It is reset to 0 for every new colour.
    /// </summary>
    public int Count_Click;
    /// <summary>
    /// Particle start colours, indexed by Count_Color; the pour reads this array only while
    /// Count_Color is below 8.
    /// </summary>
    public Color[] MyCol;
    public Sprite[] Mysp;
    public GameObject Top, Ind, Next;
    /// <summary>
    /// Holds the main module of Particle_Color; assigning startColor through it changes the live
    /// particle system.
    /// </summary>
    ParticleSystem.MainModule _main;
    /// <summary>
    /// While this is false, Update fades Mixer_Color in and Mixer out; it is set back to true when
    /// the fade completes.
    /// </summary>
    public bool Do_Color;
    public Sprite OffBtn;
    /// <summary>
    /// One drop per colour, indexed by Count_Color in the same way as MyCol and Mysp.
    /// </summary>
    public GameObject[] Drops;
    /// <summary>
    /// Stops the Skip slide-in tween from being restarted every frame once it has been triggered.
    /// </summary>
    public bool Call_Skip;
    // Use this for initialization
    void Start() {
        Count_Click = 0;
        Do_Color = true;
        Call_Skip = false;
        // Colour progression restarts at index 0 whenever this scene starts, because the count
        // lives on the shared GameManager.
        GameManager.Instance.Count_Color = 0;
        Bowl.transform.DOMove(new Vector3(0.0f, -0.81f, 0f), 0.5f).SetEase(Ease.Linear).SetDelay(0.5f);
        GameObject.Find("Colr").GetComponent<SpriteRenderer>().sprite = Mysp[GameManager.Instance.Count_Color];
        Bottle.transform.DOMove(new Vector3(1.78f, 3.15f, 0f), 0.5f).SetEase(Ease.Linear).SetDelay(1);
        Ind.transform.DOScale(new Vector3(0.9f,0.9f,0f), 0.3f).SetEase(Ease.InBounce).SetLoops(-1,LoopType.Yoyo);
        Ind.transform.DOMove(new Vector3(1.81f, 1.65f, 0f), 0.3f).SetEase(Ease.Linear).SetDelay(1.3f);
    }

    IEnumerator Click_Bottle() {
        // The first press only removes the cap; the pour happens on the second press.
        if (Count_Click == 0) {
            Cap.SetActive(false);
            Count_Click++;
            GameObject.Find("Click_S").GetComponent<AudioSource>().Play();
        }
        else {
            // Disables the bottle button so that presses during the several-second pour cannot
            // start another run.
            Bottle.GetComponent<tk2dButton>().enabled = false;
            Ind.transform.DOMove(new Vector3(7.81f, 1.65f, 0f), 0.3f).SetEase(Ease.Linear);
            _main = GameObject.Find("Particle_Color").GetComponent<ParticleSystem>().main;
            // This guard keeps the MyCol index in range; because Count_Color is capped at 7 below,
            // indices 0 to 7 are used.
            if (GameManager.Instance.Count_Color < 8) {
                _main.startColor = MyCol[GameManager.Instance.Count_Color];
            }
           GameObject.Find("Particle_Color").GetComponent<ParticleSystem>().Play();
            float Value = UnityEngine.Random.Range(-0.53F, 1.63F);
            Bottle.transform.DOMove(new Vector3(Value, 3.15f, 0f), 0.5f).SetEase(Ease.Linear);
            Bottle.transform.DOLocalRotate(new Vector3(0f, 0f, 38.3f), 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
            GameObject.Find("Oil_S").GetComponent<AudioSource>().Play();
            // The drop is placed 1.44 units left of the random bottle x, so a Value of 1.0 puts
            // the drop at x = -0.44.
            Drops[GameManager.Instance.Count_Color].transform.position = new Vector3(Value-1.44f, Drops[GameManager.Instance.Count_Color].transform.position.y , 0f);
            Drops[GameManager.Instance.Count_Color].transform.DOScale(new Vector3(3f,1f,0f),3.9f).SetEase(Ease.Linear).SetDelay(0.5f);
            // Waits for the 0.5 s delay plus the 3.9 s drop stretch to finish, with 0.1 s to
            // spare, before the splash.
            yield return new WaitForSeconds(4.5f);
            GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
            GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
            // Undoes the 38.3 degree tilt that was added while pouring.
            Bottle.transform.DORotate(new Vector3(0f, 0f, -38.3f), 0.2f, RotateMode.LocalAxisAdd);
            yield return new WaitForSeconds(0.4f);
            Bottle.transform.DOMove(new Vector3(7.53f, 3.15f, 0f), 0.3f).SetEase(Ease.Linear);      
            yield return new WaitForSeconds(0.3f);
            // Counts 0 to 6 advance to the next colour and reset the bottle; at 7, the eighth
            // pour, the mixer top appears instead. For example, after the pour with Count_Color 6
            // the count becomes 7 and one more round is played.
            if (GameManager.Instance.Count_Color < 7) {
                GameManager.Instance.Count_Color++;
                GameObject.Find("Colr").GetComponent<SpriteRenderer>().sprite = Mysp[GameManager.Instance.Count_Color];
                Count_Click = 0;
                Cap.SetActive(true);
                Bottle.GetComponent<tk2dButton>().enabled = true;
                yield return new WaitForSeconds(0.1f);
                Bottle.transform.DOMove(new Vector3(1.78f, 3.15f, 0f), 0.5f).SetEase(Ease.Linear);
                Ind.transform.DOMove(new Vector3(1.81f, 1.65f, 0f), 0.3f).SetEase(Ease.Linear).SetDelay(0.2f);
            } else {
                Top.SetActive(true);
                GameObject.Find("Btn").GetComponent<tk2dButton>().enabled = true;
                Top.transform.DOMove(new Vector3(0.02f, 1.17f, 0f), 0.4f).SetEase(Ease.OutBack);
                Ind.transform.DOMove(new Vector3(0.05f, -2.84f, 0f), 0.3f).SetEase(Ease.Linear).SetDelay(0.2f);
                yield return new WaitForSeconds(0.4f);
                // Parenting the top to the bowl makes it follow the shake that Click_Btn starts on
                // the bowl.
                GameObject.Find("Top").transform.parent = Bowl.transform;
            }
        }
    }

    void Click_Btn() {
        // Starts the cross-fade that Update handles.
        Do_Color = false;
        GameObject.Find("Btn").GetComponent<SpriteRenderer>().sprite = OffBtn;
        GameObject.Find("Btn").GetComponent<tk2dButton>().enabled = false;
        Ind.transform.DOMove(new Vector3(-7f, -2.84f, 0f), 0.3f).SetEase(Ease.Linear).SetDelay(0.2f);
        Bowl.transform.DOShakeRotation(5f, new Vector3(0,0,5f), 50, 90, true);
        GameObject.Find("Machine_S").GetComponent<AudioSource>().Play();
        // Puts every child of Prnt back on sorting order 0 for the mixing phase.
        for (int child = 0; child < GameObject.Find("Prnt").transform.childCount; child++) {
            GameObject.Find("Prnt").transform.GetChild(child).gameObject.GetComponent<Renderer>().sortingOrder = 0;
        }
    }

    IEnumerator Click_Next() {
        GameObject.Find("Click_S").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        // Loads build index 3 after the click sound has had half a second to play.
        UnityEngine.SceneManagement.SceneManager.LoadScene(3);
    }

    // Update is called once per frame
    void Update() {
        if(Call_Skip == false) {
            // Count_Color reaches 2 after the second pour, at which point the Skip button slides
            // in once.
            if (GameManager.Instance.Count_Color == 2) {
                GameObject.Find("Skip").transform.DOMove(new Vector3(-2.52f, 3.52f, 0f), 0.4f).SetEase(Ease.Linear);
                Call_Skip = true;
            }
        }

        // Escape returns to build index 1.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        }
        if(Do_Color == false) {
            // Each frame adds 0.003 alpha to Mixer_Color and removes the same from Mixer,
            // cross-fading the two while forcing RGB to white. Starting from alpha 0, the fade
            // takes about 334 frames.
            GameObject.Find("Mixer_Color").GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f, GameObject.Find("Mixer_Color").GetComponent<SpriteRenderer>().color.a + 0.003f);
            GameObject.Find("Mixer").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, GameObject.Find("Mixer").GetComponent<SpriteRenderer>().color.a - 0.003f);
            // Once Mixer_Color is fully opaque, Do_Color returns to true, so this block and its
            // effects run only once.
            if(GameObject.Find("Mixer_Color").GetComponent<SpriteRenderer>().color.a >= 1f) {
                Do_Color = true;
                GameObject.Find("Particle_2").GetComponent<ParticleSystem>().Play();
                GameObject.Find("Next").transform.DOMove(new Vector3(2.36f, 2.9f, 0f), 0.4f).SetEase(Ease.Linear);
                GameObject.Find("Clapping_S").GetComponent<AudioSource>().Play();
            }
        }

    }
}
