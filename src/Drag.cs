/*
 * Lets the player drag objects with the mouse, keeping the grab offset, and reacts to where each
 * object is dragged by checking its GameObject name against fixed world rectangles. Ingredients
 * that enter the bowl rectangle remove their own Drag and start a named Scene1 coroutine. The
 * spoon drives the Mixing animation and the shared Fill_Bar flag, and the second spoon scoops and
 * pours, advancing the shared Sprite_Val. OnMouseDown records the start position in
 * GameManager.Old_Pos, and OnMouseUp returns the object there unless it is tagged Topings.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// The OnMouse callbacks below only fire for an object whose collider is hit, so Unity adds a
/// BoxCollider when none is present.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{
    /// <summary>
    /// Each event is raised before the name-specific handling in its callback, and ActionMoveEvent
    /// is raised on every drag callback.
    /// </summary>
    public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;
    /// <summary>
    /// Only its z is read. It is the depth passed to ScreenToWorldPoint in both OnMouseDown and
    /// OnMouseDrag, so press and drag use the same depth.
    /// </summary>
    private Vector3 screenPoint;
    /// <summary>
    /// Object position minus the cursor's world point at press time. Adding it back while dragging
    /// keeps the grab point under the cursor instead of snapping the pivot to it: an object at x
    /// 1.0 grabbed with the cursor at 0.5 gives offset 0.5, and moving the cursor to 0.7 puts the
    /// object at 1.2.
    /// </summary>
    private Vector3 offset;


    void OnMouseDown()
    {
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        Cursor.visible = false;

        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
        // A held ingredient is drawn at sorting order 9 with its first child at 0, and OnMouseUp
        // restores 3 and 2. The child at index 0 must exist and carry a Renderer.
        if (transform.name == "Oil" || transform.name == "C_Oil" || transform.name == "Powder" || transform.name == "Starch" || transform.name == "Acid")
        {
            gameObject.GetComponent<Renderer>().sortingOrder = 9;
            transform.GetChild(0).GetComponent<Renderer>().sortingOrder = 0;
        }
        // The position is kept in the shared GameManager, so only one press position exists at a
        // time and a press on any Drag object overwrites it.
        GameManager.Instance.Old_Pos = transform.position;
    }
    void OnMouseDrag()
    {
        Vector3 screenSpace = new Vector3(UnityEngine.Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 targetPoint = Camera.main.ScreenToWorldPoint(screenSpace) + offset;
        transform.position = targetPoint;
        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }
        // The ingredients share one bowl rectangle: x between -1.69 and 1.65 and y between -0.44
        // and 1.82, with all bounds exclusive.
        if (transform.name == "Oil")
        {
            if (gameObject.transform.position.x > -1.69f)
            {
                if (gameObject.transform.position.x < 1.65f)
                {
                    if (gameObject.transform.position.y > -0.44f)
                    {
                        if (gameObject.transform.position.y < 1.82f)
                        {
                            // Destroy takes effect at the end of the frame, so the rest of this
                            // call still runs. Later mouse callbacks, OnMouseUp included, no
                            // longer reach this object, so it is not returned to Old_Pos and the
                            // coroutine starts once.
                            Destroy(gameObject.GetComponent<Drag>());
                            // The coroutine is started by its string name on the Scene1 component,
                            // so the name must match a coroutine there exactly.
                            GameObject.Find("Scene1").GetComponent<Scene1>().StartCoroutine("Rotate_Oil");
                        }
                    }
                }
            }
        }
        if (transform.name == "C_Oil")
        {
            if (gameObject.transform.position.x > -1.69f)
            {
                if (gameObject.transform.position.x < 1.65f)
                {
                    if (gameObject.transform.position.y > -0.44f)
                    {
                        if (gameObject.transform.position.y < 1.82f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene1").GetComponent<Scene1>().StartCoroutine("Rotate_Oil2");
                        }
                    }
                }
            }
        }
        if (transform.name == "Powder")
        {
            if (gameObject.transform.position.x > -1.69f)
            {
                if (gameObject.transform.position.x < 1.65f)
                {
                    if (gameObject.transform.position.y > -0.44f)
                    {
                        if (gameObject.transform.position.y < 1.82f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene1").GetComponent<Scene1>().StartCoroutine("Rotate_Powder");
                        }
                    }
                }
            }
        }
        if (transform.name == "Starch")
        {
            if (gameObject.transform.position.x > -1.69f)
            {
                if (gameObject.transform.position.x < 1.65f)
                {
                    if (gameObject.transform.position.y > -0.44f)
                    {
                        if (gameObject.transform.position.y < 1.82f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene1").GetComponent<Scene1>().StartCoroutine("Rotate_Strach");
                        }
                    }
                }
            }
        }
        if (transform.name == "Acid")
        {
            if (gameObject.transform.position.x > -1.69f)
            {
                if (gameObject.transform.position.x < 1.65f)
                {
                    if (gameObject.transform.position.y > -0.44f)
                    {
                        if (gameObject.transform.position.y < 1.82f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene1").GetComponent<Scene1>().StartCoroutine("Rotate_Salt");
                        }
                    }
                }
            }
        }
        // The spoon rectangle is x between -1.65 and 1.85 and y between -1.64 and 0.82. Leaving
        // through any bound takes one of the else branches, which pause mixing and set Fill_Bar to
        // true.
        if (transform.name == "Spoon")
        {
            if (gameObject.transform.position.x > -1.65f)
            {
                if (gameObject.transform.position.x < 1.85f)
                {
                    if (gameObject.transform.position.y > -1.64f)
                    {
                        if (gameObject.transform.position.y < 0.82f)
                        {
                            // hasChanged is cleared as soon as it is read, so on the next drag
                            // callback it is true only if the transform changed again in between.
                            // A true read plays mixing and clears Fill_Bar, and a false read
                            // pauses mixing and sets Fill_Bar.
                            if (gameObject.transform.hasChanged)
                            {
                                gameObject.transform.hasChanged = false;
                                GameManager.Instance.Fill_Bar = false;
                                GameObject.Find("Mixing").GetComponent<tk2dSprite>().color = new Vector4(1f, 1f, 1f, 1f);
                                    // Play is only called when Mix is not already playing, so the
                                    // running clip is not restarted on each callback. A paused
                                    // animator instead gets Scene1.Play_Animation.
                                    if (!GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().IsPlaying("Mix"))
                                    {
                                        GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Play();
                                    }
                                    if (GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Paused)
                                    {
                                        GameObject.Find("Scene1").GetComponent<Scene1>().Play_Animation();
                                        GameManager.Instance.Fill_Bar = false;
                                    }

                                for(int i=0; i < GameObject.Find("Child").transform.childCount; i++) {
                                    GameObject.Find("Child").transform.GetChild(i).gameObject.GetComponent<Renderer>().sortingOrder = 0;
                                }
                                }
                            else
                            {
                                GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Pause();
                                GameManager.Instance.Fill_Bar = true;
                            }
                        }
                        else {
                            GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Pause();
                            GameManager.Instance.Fill_Bar = true;
                        }
                    }
                    else
                    {
                        GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Pause();
                        GameManager.Instance.Fill_Bar = true;
                    }
                }
                else
                {
                    GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Pause();
                    GameManager.Instance.Fill_Bar = true;
                }
            }
            else
            {
                GameObject.Find("Mixing").GetComponent<tk2dSpriteAnimator>().Pause();
                GameManager.Instance.Fill_Bar = true;
            }
        }
        // Scoop rectangle: x between -0.38 and 2.3 and y between 0.28 and 1.34. Fill_Spoon makes
        // this act once per fill, until a pour in the second rectangle clears it.
        if (transform.name == "Spoon2")
        {
            if (gameObject.transform.position.x > -0.38f)
            {
                if (gameObject.transform.position.x < 2.3f)
                {
                    if (gameObject.transform.position.y > 0.28f)
                    {
                        if (gameObject.transform.position.y < 1.34f)
                        {
                            if (!GameManager.Instance.Fill_Spoon) {
                                GameObject.Find("S_Layer").transform.DOScale(new Vector3(0.9f,0.9f),0.2f).SetEase(Ease.InBounce);
                                GameObject.Find("Ind").transform.DOPause();
                                // The old Ind tween is paused and Ind is placed at a fixed start
                                // before a new endless yoyo tween begins, so each scoop restarts
                                // the swing from the same place.
                                GameObject.Find("Ind").transform.position = new Vector3(0.9200001f, -0.11f, 0);
                                GameManager.Instance.Fill_Spoon = true;
                                GameObject.Find("Ind").transform.DOMove(new Vector3(-1.82f, -0.93f, 0), 0.5f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
                                // Each scoop shrinks Mixer by 0.1 in x and 0.02 in y, so a scale
                                // of 1 by 1 becomes 0.9 by 0.98. The two-argument Vector3
                                // constructor sets the z scale to 0.
                                GameObject.Find("Mixer").transform.localScale = new Vector3(GameObject.Find("Mixer").transform.localScale.x-0.1f,GameObject.Find("Mixer").transform.localScale.y - 0.02f);
                                GameObject.Find("Drag_S").GetComponent<AudioSource>().Play();
                            }
                        }
                    }
                }
            }
        }
        // Pour rectangle: x between -2.91 and -1.07 and y between -0.14 and 1.05. It only acts
        // while the spoon is full.
        if (transform.name == "Spoon2")
        {
            if (gameObject.transform.position.x > -2.91f)
            {
                if (gameObject.transform.position.x < -1.07f)
                {
                    if (gameObject.transform.position.y > -0.14f)
                    {
                        if (gameObject.transform.position.y < 1.05f)
                        {
                            if (GameManager.Instance.Fill_Spoon)
                            {
                                GameObject.Find("Ind").GetComponent<Renderer>().sortingOrder = 0;
                                // Sprite_Val indexes Scene3.Glass_Sp and rises by one per pour, so
                                // at 6 a pour shows Glass_Sp[6] and leaves 7. At 7 or more the
                                // value is pinned to 7 and Fill_Spoon stays true, so the scoop
                                // rectangle does nothing further.
                                if (GameManager.Instance.Sprite_Val < 7) {
                                    GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
                                    GameObject.Find("S_Layer").transform.DOScale(new Vector3(0f, 0f), 0.2f).SetEase(Ease.InBounce);
                                    GameObject.Find("Glass").GetComponent<SpriteRenderer>().sprite = GameObject.Find("Scene3").GetComponent<Scene3>().Glass_Sp[GameManager.Instance.Sprite_Val];
                                    GameManager.Instance.Fill_Spoon = false;
                                    GameObject.Find("Drag_S").GetComponent<AudioSource>().Play();
                                    GameManager.Instance.Sprite_Val++;
                                }
                                else {
                                    GameManager.Instance.Sprite_Val = 7;
                                    GameManager.Instance.Fill_Spoon = true;
                                }
                            } 
                        }
                    }
                }
            }
        }
    }
    void OnMouseUp()
    {
        Cursor.visible = true;
        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
        // Objects tagged Topings stay where they are dropped. Any other object goes back to
        // Old_Pos, which holds the position of the most recent press.
        if (transform.tag == "Topings")
        {
            
        }
        else {
            transform.position = GameManager.Instance.Old_Pos;
        }
        if (transform.name == "Oil" || transform.name == "C_Oil" || transform.name == "Powder" || transform.name == "Starch" || transform.name == "Acid")
        {
            gameObject.GetComponent<Renderer>().sortingOrder = 3;
            transform.GetChild(0).GetComponent<Renderer>().sortingOrder = 2;
        }
    }

}
