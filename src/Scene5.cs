/*
 * Runs a screen where buttons pick a panel and drop face, horn, candy or sprinkle prefabs, and
 * taps then place Mask objects. GameManager.Create_One allows only one drop in flight at a time.
 * Each drop's jump tween calls Do_False when it ends, which trims older faces or horns and
 * releases the lock. Once every category button has been pressed, Update brings in the Next
 * button. After Click_Next and Click_Eat, tapping is enabled, and fifteen taps bring in the Rate
 * panel, whose buttons slide in the replay, home and again controls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Scene5 : MonoBehaviour {
    //Creams
    public Sprite[] Creams;
    public GameObject Cream;

    //Faces
    public GameObject[] Faces;

    //Horns
    public GameObject[] Horns;

    //Jelly
    public GameObject[] Jelly;

    //sprincle
    public GameObject[] Sprincle;

    //UI
    public GameObject Panel1, Panel2, Panel3, Panel4, Panel5;
    public Vector3 Position;
    public GameObject Myobj, Mask, Eat, Eat_Again, Replay, Home, Rate;
    /// <summary>
    /// Select holds the panel last chosen in Select_One and is read by Do_False when a tween ends,
    /// not at click time. Count_Click counts Masks placed while Eat_It is false.
    /// </summary>
    public int Select, Count_Click;
    // Use this for initialization
    void Start () {
        // Each category flag starts true and is cleared when its button is pressed. Update waits
        // for all four to be false.
        GameManager.Instance.Create_Face = true;
        GameManager.Instance.Create_Horns = true;
        GameManager.Instance.Create_Candies = true;
        GameManager.Instance.Create_Sprncle = true;
        GameManager.Instance.Eat_It = true;
        Select = 0;
        Count_Click = 0;
        GameManager.Instance.Create_One = false;
        // Creams is one-based, so the default of 4 selects Creams[3], and a value of 0 would index
        // -1 and throw.
        Cream.GetComponent<SpriteRenderer>().sprite = Creams[GameManager.Instance.Creams-1];

        AdsHandler.Instance.ShowUnityAd();
    }

    /// <summary>
    /// Values 1 to 4 show that panel and hide the other three. Any other value changes no panel but
    /// still sets Select and plays the click.
    /// </summary>
    public void Select_One(int a) {
        Select = a;
        switch (a) {
            case 1:
                Panel1.SetActive(true);
                Panel2.SetActive(false);
                Panel3.SetActive(false);
                Panel4.SetActive(false);
                break;
            case 2:
                Panel2.SetActive(true);
                Panel1.SetActive(false);
                Panel3.SetActive(false);
                Panel4.SetActive(false);
                break;
            case 3:
                Panel3.SetActive(true);
                Panel2.SetActive(false);
                Panel1.SetActive(false);
                Panel4.SetActive(false);
                break;
            case 4:
                Panel4.SetActive(true);
                Panel2.SetActive(false);
                Panel3.SetActive(false);
                Panel1.SetActive(false);
                break;
        }
        GameObject.Find("Click_S").GetComponent<AudioSource>().Play();
    }

    public void Click_Face(int F) {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Position = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);
        // While a drop is in flight, a click creates nothing, yet the category flag below is still
        // cleared.
        if (!GameManager.Instance.Create_One) {
            // F is one-based, so an F of 1 spawns Faces[0].
            Myobj = Instantiate(Faces[F - 1], Position, Quaternion.identity);
            // With no loops set, OnStepComplete fires once, when the 0.3 second jump ends, and
            // runs Do_False.
            Myobj.transform.DOJump(new Vector3(Random.Range(-1.56f, 1.49f), -1.75f, 0), 2, 1, 0.3f,false).OnStepComplete(Do_False);
            Myobj.transform.DORotate(new Vector3(0,0,360),0.5f,RotateMode.WorldAxisAdd);
            Myobj.transform.SetParent(GameObject.Find("Faces_P").transform);
            GameManager.Instance.Create_One = true;
            GameObject.Find("Click_S2").GetComponent<AudioSource>().Play();
        }
        GameManager.Instance.Create_Face = false;
    }

    void Do_False() {
        if (Select == 1) {
          
            // The loop stops one short of childCount and keeps the last child, which is the face
            // just parented. Destroy is deferred, so childCount and the indices stay fixed while
            // looping: with three children, indices 0 and 1 are destroyed.
            for (int i = 0; i < GameObject.Find("Faces_P").transform.childCount - 1; i++) {
                Destroy(GameObject.Find("Faces_P").transform.GetChild(i).gameObject);
            }
        }
        if (Select == 2) {
           
            for (int i = 0; i < GameObject.Find("Horns_P").transform.childCount - 1; i++) {
                Destroy(GameObject.Find("Horns_P").transform.GetChild(i).gameObject);
            }
            // This pass also gives order 6 to horns already queued for destruction, since they
            // remain children until the frame ends.
            for (int i = 0; i < GameObject.Find("Horns_P").transform.childCount; i++) {
                GameObject.Find("Horns_P").transform.GetChild(i).gameObject.GetComponent<Renderer>().sortingOrder = 6;
            }
        }
        GameManager.Instance.Create_One = false;
        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
    }

    public void Click_Horn(int H) {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Position = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);
        if (!GameManager.Instance.Create_One) {
            Myobj = Instantiate(Horns[H - 1], Position, Quaternion.identity);
            Myobj.transform.DOJump(new Vector3(0.18f, 1.86f, 0), 2, 1, 0.3f, false).OnStepComplete(Do_False);
            Myobj.transform.DORotate(new Vector3(0, 0, 360), 0.5f, RotateMode.WorldAxisAdd);
            Myobj.transform.SetParent(GameObject.Find("Horns_P").transform);
            GameManager.Instance.Create_One = true;
            GameObject.Find("Click_S2").GetComponent<AudioSource>().Play();
        }
        GameManager.Instance.Create_Horns = false;
    }

    public void Click_Jellies(int J) {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Position = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);
        if (!GameManager.Instance.Create_One) {
            Myobj = Instantiate(Jelly[J - 1], Position, Quaternion.identity);
            Myobj.transform.DOJump(new Vector3(Random.Range(-1.56f, 1.49f), Random.Range(-1.75f, 0.73f), 0), 2, 1, 0.7f, false).OnStepComplete(Do_False);
            Myobj.transform.DORotate(new Vector3(0, 0, 360), 0.5f, RotateMode.WorldAxisAdd);
            // Candies and sprinkles share Candies_P, which Do_False never trims, so they
            // accumulate.
            Myobj.transform.SetParent(GameObject.Find("Candies_P").transform);
            GameManager.Instance.Create_One = true;
            GameObject.Find("Click_S2").GetComponent<AudioSource>().Play();
        }
        GameManager.Instance.Create_Candies = false;
    }

    public void Click_Sprincle(int S) {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Position = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z);
        if (!GameManager.Instance.Create_One) {
            Myobj = Instantiate(Sprincle[S - 1], Position, Quaternion.identity);
            Myobj.transform.DOJump(new Vector3(Random.Range(-1.56f, 1.49f), Random.Range(-1.75f, 0.73f), 0), 2, 1, 0.7f, false).OnStepComplete(Do_False);
            Myobj.transform.DORotate(new Vector3(0, 0, 360), 0.5f, RotateMode.WorldAxisAdd);
            Myobj.transform.SetParent(GameObject.Find("Candies_P").transform);
            GameManager.Instance.Create_One = true;
            GameObject.Find("Click_S2").GetComponent<AudioSource>().Play();
        }
        GameManager.Instance.Create_Sprncle = false;
    }

    /// <summary>
    /// Removing Drag from every decoration stops them from being moved before the Click_Eat step.
    /// </summary>
    IEnumerator Click_Next() {
        Panel4.SetActive(false);
        Panel2.SetActive(false);
        Panel3.SetActive(false);
        Panel1.SetActive(false);
        Panel5.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("Next").transform.DOMove(new Vector3(7.77f, 0.99f, 0), 0.4f).SetEase(Ease.Linear);
        GameObject.Find("Click_Eat").transform.DOMove(new Vector3(0,3.67f,0), 0.4f).SetEase(Ease.Linear);
        for (int i = 0; i < GameObject.Find("Faces_P").transform.childCount; i++) {
            Destroy(GameObject.Find("Faces_P").transform.GetChild(i).gameObject.GetComponent<Drag>());
        }
        for (int i = 0; i < GameObject.Find("Horns_P").transform.childCount; i++) {
            Destroy(GameObject.Find("Horns_P").transform.GetChild(i).gameObject.GetComponent<Drag>());
        }
        for (int i = 0; i < GameObject.Find("Candies_P").transform.childCount; i++) {
            Destroy(GameObject.Find("Candies_P").transform.GetChild(i).gameObject.GetComponent<Drag>());
        }
        GameObject.Find("Click_S2").GetComponent<AudioSource>().Play();
        GameObject.Find("Clapping_S").GetComponent<AudioSource>().Play();


    }
    void Click_Eat() {
        // Clearing Eat_It is what lets Update place Mask objects on taps.
        GameManager.Instance.Eat_It = false;
        GameObject.Find("Click_Eat").transform.DOMove(new Vector3(7f, 3.67f, 0), 0.4f).SetEase(Ease.Linear);
        GameObject.Find("Click_S2").GetComponent<AudioSource>().Play();
    }
    void Click_Yes() {

        Rate.transform.DOMove(new Vector3(7f,0.78f,-1), 0.4f).SetEase(Ease.Linear);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.unicorn.poop.maker");
        // The three buttons slide in with delays of 0.3, 0.6 and 1 second. Eat_It stays false, so
        // taps keep placing Masks.
        Replay.transform.DOMove(new Vector3(-1.74f,4.08f,0), 0.4f).SetEase(Ease.Linear).SetDelay(0.3f);
        Home.transform.DOMove(new Vector3(0.04f,4.08f,0), 0.4f).SetEase(Ease.Linear).SetDelay(0.6f);
        Eat_Again.transform.DOMove(new Vector3(1.69f,4.08f,0), 0.4f).SetEase(Ease.Linear).SetDelay(1f);
        GameManager.Instance.Eat_It = false;
    }
    void Click_Later() {
        GameManager.Instance.Eat_It = false;
        Rate.transform.DOMove(new Vector3(7f, 0.78f, -1), 0.4f).SetEase(Ease.Linear);
        Replay.transform.DOMove(new Vector3(-1.74f, 4.08f, 0), 0.4f).SetEase(Ease.Linear).SetDelay(0.3f);
        Home.transform.DOMove(new Vector3(0.04f, 4.08f, 0), 0.4f).SetEase(Ease.Linear).SetDelay(0.6f);
        Eat_Again.transform.DOMove(new Vector3(1.69f, 4.08f, 0), 0.4f).SetEase(Ease.Linear).SetDelay(1f);
    }

    IEnumerator Click_Replay() {
        GameObject.Find("Click_S2").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        // The half-second wait lets the click sound play before build index 1 loads. Click_Home
        // loads index 0 the same way.
        SceneManager.LoadScene(1);
    }
    IEnumerator Click_Home() {
        GameObject.Find("Click_S2").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(0);
    }

    IEnumerator Click_Again() {
        GameObject.Find("Click_S2").GetComponent<AudioSource>().Play();
        // Destroy is deferred, so childCount stays steady and every Mask under Parent is removed.
        // Resetting Count_Click lets the Rate panel return after fifteen more taps.
        for (int i = 0; i < GameObject.Find("Parent").transform.childCount; i++) {
            Destroy(GameObject.Find("Parent").transform.GetChild(i).gameObject);
        }
        Count_Click = 0;
        Replay.transform.DOMove(new Vector3(-6.74f, 4.08f, 0), 0.4f).SetEase(Ease.Linear).SetDelay(0.1f);
        Home.transform.DOMove(new Vector3(0.04f, 6f, 0), 0.4f).SetEase(Ease.Linear).SetDelay(0.2f);
        Eat_Again.transform.DOMove(new Vector3(7f, 4.08f, 0), 0.4f).SetEase(Ease.Linear).SetDelay(0.3f);
        yield return new WaitForSeconds(0.1f);
    }
    // Update is called once per frame
    void Update () {
        // GetKeyDown is true only on the frame the key goes down, so a held key goes back one scene.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            SceneManager.LoadScene(4);
        }
        // This runs once all four category buttons have been pressed. Setting Create_Face to true
        // stops it from repeating every frame, but a later face click clears it and the tween runs
        // again.
        if (!GameManager.Instance.Create_Face && !GameManager.Instance.Create_Horns && !GameManager.Instance.Create_Candies && !GameManager.Instance.Create_Sprncle)
        {
            GameObject.Find("Next").transform.DOMove(new Vector3(2.77f, 0.99f, 0), 0.4f).SetEase(Ease.Linear);
            GameManager.Instance.Create_Face = true;
        }
        // Setting Count_Click to 16 makes this fire once per round. Eat_It set to true stops
        // further Masks.
        if (Count_Click == 15) {
            Rate.transform.DOMove(new Vector3(0, 0.78f, -1), 0.4f).SetEase(Ease.Linear);
            GameManager.Instance.Eat_It = true;
            Count_Click = 16;
        }
        if (Input.GetMouseButtonDown(0)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Position = new Vector3(ray.origin.x, ray.origin.y, 0);
            // This unbraced if governs the whole rectangle check below, so taps only count while
            // Eat_It is false. The tap area is x between -2.29 and 2.09 and y between -1.97 and
            // 2.93.
            if (!GameManager.Instance.Eat_It)
            if (ray.origin.x > -2.29f) {
                if (ray.origin.x < 2.09f) {
                    if (ray.origin.y > -1.97f) {
                        if (ray.origin.y < 2.93f) {
                            // Each Mask goes at the tap point with z at 0, under Parent so
                            // Click_Again can remove them all. The eat sound is only started when
                            // it is not already playing.
                            GameObject Maks = Instantiate(Mask, Position, Quaternion.identity);
                            Maks.transform.SetParent(GameObject.Find("Parent").transform);
                            if (!GameObject.Find("Eat_Sound").GetComponent<AudioSource>().isPlaying) {
                                GameObject.Find("Eat_Sound").GetComponent<AudioSource>().Play();
                            }
                            Count_Click++;
                        }
                    }
                }
            }
        }
	}
}
