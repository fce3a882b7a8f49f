/*
 * Runs a cream-piping step. Fill_Cream clears the shared Fill_It flag, and Update then keeps
 * starting Fill_C, which after a 0.9 s wait raises the cream image's fillAmount by 0.003.
 * Fill_Stop sets the flag back and pauses the fill. Once the fill reaches 1, Fill_C ends the
 * piping, shows the panel and clears Move_It. That lets Change_Sprite and Click_Image play a
 * one-second jelly wobble on the cream.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class Scene4 : MonoBehaviour {

    public GameObject Plate, Piping, Panel, Cream;
    public Sprite[] Change_Cream;
    /// <summary>
    /// True while a wobble is running or before filling has finished; Click_Image acts only when it
    /// is false.
    /// </summary>
    public bool Move_It;
    // Use this for initialization
    void Start () {
        GameManager.Instance.Creams = 0;
        // Starting as true keeps Click_Image inert until the fill completes.
        Move_It = true;
        GameManager.Instance.Fill_It = true;
        Plate.transform.DOMove(new Vector3(0f, -1.37f, 0f), 0.4f).SetEase(Ease.Linear).SetDelay(0.4f);
        Piping.transform.DOMove(new Vector3(0f, 3.28f, 0f), 0.4f).SetEase(Ease.Linear).SetDelay(0.8f);
        GameObject.Find("Next").transform.DOScale(new Vector3(0.9f, 0.9f, 0f), 0.4f).SetEase(Ease.InBounce).SetLoops(-1,LoopType.Yoyo);
    }

    public void Fill_Cream() {
        GameManager.Instance.Fill_It = false;
        GameObject.Find("Particle_Cream").GetComponent<ParticleSystem>().Play();
        Cream.GetComponent<_2dxFX_Jelly>().enabled = true;
        GameObject.Find("Powder_S").GetComponent<AudioSource>().Play();
    }

    public void Fill_Stop() {
        GameManager.Instance.Fill_It = true;
        GameObject.Find("Particle_Cream").GetComponent<ParticleSystem>().Stop();
        Cream.GetComponent<_2dxFX_Jelly>().enabled = false;
        GameObject.Find("Powder_S").GetComponent<AudioSource>().Stop();
    }

    IEnumerator Fill_C() {
        yield return new WaitForSeconds(0.9f);
        // Checks the flag again after the wait, so a coroutine started just before Fill_Stop adds
        // nothing.
        if (Cream.GetComponent<Image>().fillAmount < 1f && GameManager.Instance.Fill_It == false) {
            // At 0.003 per completed coroutine, about 334 increments fill the image from empty.
            Cream.GetComponent<Image>().fillAmount += 0.003f;
        }
        else if(GameManager.Instance.Fill_It == false && Cream.GetComponent<Image>().fillAmount >= 1f) {
            GameObject.Find("Particle_Cream").GetComponent<ParticleSystem>().Stop();
            Piping.transform.DOMove(new Vector3(6f, 3.28f, 0f), 0.4f).SetEase(Ease.Linear);
            GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
            GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
            GameManager.Instance.Fill_It = true;
            Panel.SetActive(true);
            Cream.GetComponent<_2dxFX_Jelly>().enabled = false;
            Move_It = false;
            GameObject.Find("Powder_S").GetComponent<AudioSource>().Stop();
        }
    }

    public void Change_Sprite(int cream) {
        GameManager.Instance.Creams = cream;
        // cream is 1-based: cream 1 selects Change_Cream[0].
        Cream.GetComponent<Image>().sprite = Change_Cream[cream-1];
        GameObject.Find("Next").transform.DOMove(new Vector3(2.36f, 1.73f, 0f), 0.4f).SetEase(Ease.Linear);
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
        // Plays the wobble as feedback for the newly chosen cream.
        Click_Image();
    }

    IEnumerator Click_Next() {
        GameObject.Find("Click_S").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        // Loads build index 5 after half a second of click sound.
        UnityEngine.SceneManagement.SceneManager.LoadScene(5);
    }

    public void Click_Image() {
        // This guard lets only one wobble run at a time; Remove_Script clears the flag again after
        // one second.
        if(Move_It == false) {
            Cream.GetComponent<_2dxFX_Jelly>().enabled = true;
            Cream.GetComponent<_2dxFX_Jelly>().Speed = 2f;
            Move_It = true;
            StartCoroutine("Remove_Script");
        }
    }

    IEnumerator Remove_Script() {
        yield return new WaitForSeconds(1f);
        Cream.GetComponent<_2dxFX_Jelly>().enabled = false;
        Move_It = false;
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape returns to build index 3.
            UnityEngine.SceneManagement.SceneManager.LoadScene(3);
        }
        // Starts a new Fill_C every frame while filling, so several coroutines overlap and each
        // adds its increment 0.9 s after it starts.
        if (GameManager.Instance.Fill_It == false && Cream.GetComponent<Image>().fillAmount < 1f) {
            StartCoroutine("Fill_C");
        }
    }
}
