/*
 * Runs a serving step. The bowl, glass and pointer slide in, and the button press moves the cap
 * away and brings the spoon in. Progress lives in GameManager.Instance.Sprite_Val: when it reaches
 * 5, Update clears the stage and sets it to 6. After that, two glass presses swap the glass sprite
 * and finish the step by revealing Next.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Scene3 : MonoBehaviour {

    public GameObject Cap, Bowl, Glass, Ind , Spoon2;
    public Sprite[] Glass_Sp;
	// Use this for initialization
	void Start () {
        // Resets the shared progress so the step starts fresh each time the scene loads.
        GameManager.Instance.Fill_Spoon = false;
        GameManager.Instance.Sprite_Val = 0;
        Bowl.transform.DOMove(new Vector3(1.15f, -0.18f, 0f), 0.5f).SetEase(Ease.Linear).SetDelay(0.5f);
        Glass.transform.DOMove(new Vector3(-1.91f, -0.11f, 0f), 0.5f).SetEase(Ease.Linear).SetDelay(0.8f);
        Ind.transform.DOMove(new Vector3(0.92f, -0.11f, 0f), 0.5f).SetEase(Ease.Linear).SetDelay(0.8f);
        Ind.transform.DOScale(new Vector3(0.9f,0.9f,0f), 0.5f).SetEase(Ease.InBounce).SetLoops(-1,LoopType.Yoyo);
        AdsHandler.Instance.ShowChartbost();

    }
	
	void Click_Btn() {
        Cap.transform.SetParent(GameObject.Find("Scene3").transform);
        Cap.transform.DOMove(new Vector3(5.773f, 1.1005f, 0f), 0.5f).SetEase(Ease.Linear);
        Spoon2.transform.DOMove(new Vector3(1.58f, 3.59f, 0f), 0.2f).SetEase(Ease.Linear);
        // Pauses the pulsing scale loop before the pointer is repositioned into an up-and-down
        // loop between y 1.6 and y -0.11.
        Ind.transform.DOPause();
        Ind.transform.position = new Vector3(0.9200001f, 1.6f, 0f);
        Ind.transform.DOMove(new Vector3(0.92f, -0.11f, 0f), 0.5f).SetEase(Ease.Linear).SetDelay(0.2f).SetLoops(-1, LoopType.Yoyo);
        GameObject.Find("Click_S").GetComponent<AudioSource>().Play();
    }

    void Click_glass() {
        // The first press at stage 6 shows Glass_Sp[5] and moves the stage to 7. The next press
        // takes the else branch, which shows Glass_Sp[6], disables the button and reveals Next.
        if(GameManager.Instance.Sprite_Val == 6) {
            Glass.GetComponent<SpriteRenderer>().sprite = Glass_Sp[5];
            GameObject.Find("Click_S2").GetComponent<AudioSource>().Play();
            GameManager.Instance.Sprite_Val++;
        }
        else {
            Glass.GetComponent<tk2dButton>().enabled = false;
            Glass.GetComponent<SpriteRenderer>().sprite = Glass_Sp[6];
            Ind.GetComponent<Renderer>().sortingOrder = 0;
            GameObject.Find("Particle_2").GetComponent<ParticleSystem>().Play();
            GameObject.Find("Clapping_S").GetComponent<AudioSource>().Play();
            GameObject.Find("Next").transform.DOMove(new Vector3(2.36f, 2.9f, 0f), 0.4f).SetEase(Ease.Linear);
        }
    }

    IEnumerator Click_Next() {
        GameObject.Find("Click_S3").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        // Loads build index 4 after half a second of click sound.
        UnityEngine.SceneManagement.SceneManager.LoadScene(4);
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape returns to build index 2.
            UnityEngine.SceneManagement.SceneManager.LoadScene(2);
        }
        // This block runs only once, because the stage is set to 6 at its end; removing Drag stops
        // the spoon from being dragged any further.
        if (GameManager.Instance.Sprite_Val == 5) {
            Destroy(Spoon2.GetComponent<Drag>());
            Spoon2.transform.DOMove(new Vector3( 7f, 1.14f, 0f), 0.4f).SetEase(Ease.Linear);
            Bowl.transform.DOMove(new Vector3(6.9f, -0.18f, 0f), 0.4f).SetEase(Ease.Linear);
            GameObject.Find("Glass").transform.DOMove(new Vector3(0f, -0.11f, 0f), 0.4f).SetEase(Ease.Linear);
            Ind.transform.DOPause();
            Ind.transform.DOMove(new Vector3(0.05f, -0.5118079f, 0f), 0.4f).SetEase(Ease.Linear).SetDelay(0.4f);
            Ind.transform.DOScale(new Vector3(0.9f, 0.9f, 0f), 0.5f).SetEase(Ease.InBounce).SetLoops(-1, LoopType.Yoyo);
            // Raises the pointer above the glass while it prompts the glass press; Click_glass
            // lowers it back to 0.
            Ind.GetComponent<Renderer>().sortingOrder = 14;
            GameManager.Instance.Sprite_Val = 6;
            // The glass press is enabled only now, so the first call to Click_glass sees stage 6.
            Glass.GetComponent<tk2dButton>().enabled = true;
        }
	}
}
