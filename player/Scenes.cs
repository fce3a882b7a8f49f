// The game's scenes as the engine loads them: every object that a scene's scripts find or hold, in
// the start state that the code implies, with blank placeholder art, and the wiring of its buttons.
// What the code slides in starts off the view (x -3..3, y -5..5).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of scenes 0 to 5 in code. Build starts a fresh Buttons table and calls the
/// builder for the scene number. Each builder first makes its script object through ScriptOf, which
/// also sets the shared Script field. It then creates the scene's objects, hands the script the
/// ones it keeps in fields, and registers each button's down message and, for held buttons, its up
/// message. Obj and Art do all the placing, and Art adds a sprite renderer with a sorting order;
/// sounds and particle systems are standalone named objects at the origin. Script and Buttons are
/// replaced on each build, so they only describe the scene built last.
/// </summary>
public static class Scenes
{
    /// <summary>The object that holds the scene's script, which the buttons send their messages to.</summary>
    public static GameObject Script;
    /// <summary>Each button's down message, and its up message where it is held.</summary>
    public static Dictionary<string, (string down, string up)> Buttons;

    public static void Build(int scene)
    {
        // A fresh table on each build, so no button of the previous scene stays wired; a scene
        // number outside 0 to 5 leaves it empty and builds nothing.
        Buttons = new Dictionary<string, (string, string)>();
        switch (scene)
        {
            case 0: Menu(); break;
            case 1: Pour(); break;
            case 2: Colour(); break;
            case 3: Serve(); break;
            case 4: Pipe(); break;
            case 5: Decorate(); break;
        }
    }

    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The offset is added to the parent's world position before parenting, and SetParent keeps
        // that world position, so x and y are measured from the parent: Cap under Powder at (0.24,
        // 2.3) with offset (0, 0.6) lands at (0.24, 2.9). The parent's turn is not applied to the
        // offset.
        go.transform.position = new Vector3(x, y) + (parent?.transform.position ?? new Vector3());
        go.transform.SetParent(parent?.transform);
        // An object made inactive here keeps its place, but its scripts get no Start or Update
        // until it is switched on.
        go.SetActive(active);
        return go;
    }

    static GameObject Art(string name, float x = 0, float y = 0, GameObject parent = null, int order = 0, bool active = true)
    {
        var go = Obj(name, x, y, parent, active);
        go.AddComponent<SpriteRenderer>().sortingOrder = order;
        return go;
    }

    static T ScriptOf<T>() where T : MonoBehaviour, new()
    {
        // Script is replaced on each build; every builder calls this first, so Script is set
        // before any button is registered.
        Script = Obj(typeof(T).Name);
        return Script.AddComponent<T>();
    }

    /// <summary>
    /// A second call for the same name overwrites the first; an up message of null marks a button
    /// that is only pressed, not held.
    /// </summary>
    static void Button(string name, string down, string up = null) => Buttons[name] = (down, up);

    static AudioSource Sound(string name) => Obj(name).AddComponent<AudioSource>();

    static void Sounds(params string[] names)
    {
        foreach (var name in names) Sound(name);
    }

    static void Particles(params string[] names)
    {
        foreach (var name in names) Obj(name).AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// Names run from 1 to count: Sprites("Bottle", 8) gives Bottle1 to Bottle8, each an empty
    /// sprite.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(1, count).Select(i => new Sprite { name = name + i }).ToArray();

    static GameObject Scaled(GameObject go, float x, float y)
    {
        // z stays 1; the callers that pass 0, 0 create objects at zero size.
        go.transform.localScale = new Vector3(x, y, 1);
        return go;
    }

    static tk2dSpriteAnimator Animator(GameObject go, string clip, int frames, bool once)
    {
        var animator = go.AddComponent<tk2dSpriteAnimator>();
        // A clip lasts frames / fps seconds: Mix's 36 frames at 12 fps take 3 seconds and M1's 8
        // frames about 0.67 seconds; only Mix is set to play once.
        animator.DefaultClip = new tk2dSpriteAnimationClip { name = clip, frames = frames, fps = 12, once = once };
        return animator;
    }

    static void Menu()
    {
        var menu = ScriptOf<Main_Menu>();
        menu.Title = Obj("Title", 0.15f, 6);
        menu.Play = Obj("Play", -7, 0.988f);
        Obj("Policy", 0, -3.5f);
        menu.PopUp = Obj("PopUp", -7, 0);
        Obj("Yes", -1, -1, menu.PopUp);
        Obj("No", 1, -1, menu.PopUp);
        // The music goes on from scene to scene.
        if (GameObject.Find("Bg_Sound") == null)
        {
            // A copy kept by DontDestroyOnLoad from an earlier menu build is found by name, so
            // building the menu again adds no second looping source.
            var music = Sound("Bg_Sound");
            music.loop = true;
            UnityEngine.Object.DontDestroyOnLoad(music.gameObject);
        }
        Sound("Click_S");
        Particles("Particle_1");
        Button("Play", "Play1");
        Button("Policy", "Policy");
        Button("Yes", "Yes");
        Button("No", "No");
    }

    // A bottle with its label, a child the pour draws behind it.
    static GameObject Bottle(string name, float x, float y)
    {
        var bottle = Art(name, x, y, order: 3);
        Art(name + "_Label", 0, 0, bottle, 2);
        return bottle;
    }

    static void Pour()
    {
        var s = ScriptOf<Scene1>();
        var bowl = Obj("Bowl", 0, 0.5f);
        // The five fill levels are children of the bowl and start at zero size.
        foreach (var level in new[] { "Oil_L", "Oil_L2", "Powder_L", "Strach_L", "Salt_L" }) Scaled(Art(level, 0, 0, bowl), 0, 0);
        var mixing = Obj("Mixing", 0, 0, bowl);
        // The mixing sprite starts fully transparent (alpha 0).
        mixing.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        Animator(mixing, "Mix", 36, true);
        var child = Obj("Child", 0, 0, bowl);
        Art("Layer1", 0, 0, child, 3);
        Art("Layer2", 0, 0, child, 3);
        s.Oil = Bottle("Oil", -2.3f, -2.6f);
        s.Oil.AddComponent<Drag>();
        s.Oil2 = Bottle("C_Oil", -1.03f, 2.5f);
        s.Powder = Bottle("Powder", 0.24f, 2.3f);
        s.Cap = Obj("Cap", 0, 0.6f, s.Powder);
        s.Strach = Bottle("Starch", 1.78f, 2.5f);
        // Acid and Salt are the same bottle object, so either field reaches it.
        s.Acid = s.Salt = Bottle("Acid", 2.17f, 0.8f);
        s.Ind = Art("Ind", -2.3f, -1.8f, order: 10);
        s.Strip = Obj("Strip", 0, -3.6f, active: false);
        s.Bg2 = Obj("Bg2", active: false);
        s.BarBg = Obj("BarBg", 0, 4.3f, active: false);
        // The bar is held by no field; its Image's fill starts at 0.
        Obj("Bar", 0, 4.3f).AddComponent<Image>();
        s.Star1 = Obj("Star1", -1, 4.3f, active: false);
        s.Star2 = Obj("Star2", 0, 4.3f, active: false);
        s.Star3 = Obj("Star3", 1, 4.3f, active: false);
        s.Spoon = Obj("Spoon", 7, 1.71f);
        s.Spoon.AddComponent<Drag>();
        // The machine object is named Image, the name that the held button below is registered
        // under: Play_Anim on press, Stop_It on release.
        s.Machine = Obj("Image", 7, 0.18f);
        Animator(Art("M1", 0, 0, s.Machine, 7), "M1", 8, false);
        Obj("Next", 7, 2.9f);
        Particles("Particle_Oil", "Particle_Oil2", "Particle_Powder", "Particle_Stra", "Particle_Salt", "Particle_1");
        Sounds("Oil_S", "Powder_S", "Salt_S", "Particle_S", "Click_S", "Clapping_S", "Grander_S");
        Button("Strip", "Click_One");
        Button("Image", "Play_Anim", "Stop_It");
        Button("Next", "Click_Next");
    }

    static void Colour()
    {
        var s = ScriptOf<Scene2>();
        s.Bowl = Obj("Bowl", -7, -0.81f);
        Art("Mixer", 0, 0, s.Bowl, 4);
        Art("Mixer_Color", 0, 0, s.Bowl, 5).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        var prnt = Obj("Prnt", 0, 0, s.Bowl);
        Art("Rim", 0, 0.5f, prnt, 6);
        Art("Front", 0, -0.5f, prnt, 6);
        s.Bottle = Art("Bottle", 7.53f, 3.15f, order: 3);
        s.Bottle.AddComponent<tk2dButton>();
        s.Cap = Art("Cap", -0.3f, 0.8f, s.Bottle, 4);
        Art("Colr", 0, 0, s.Bottle, 2);
        s.Mysp = Sprites("Bottle", 8);
        // Eight colours, as many as the sprites in Mysp and the objects in Drops.
        s.MyCol = new[]
        {
            new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(0, 0.8f, 0),
            new Color(0, 0.8f, 1), new Color(0, 0, 1), new Color(0.5f, 0, 1), new Color(1, 0.4f, 0.7f),
        };
        // Drop1 to Drop8 all sit at (0, 1.2) at zero size, outside the bowl's hierarchy.
        s.Drops = Enumerable.Range(1, 8).Select(i => Scaled(Art("Drop" + i, 0, 1.2f, order: 3), 0, 0)).ToArray();
        s.Top = Art("Top", 0.02f, 6, order: 7, active: false);
        s.Ind = Art("Ind", 7.81f, 1.65f, order: 10);
        s.Next = Obj("Next", 7, 2.9f);
        Obj("Skip", -7, 3.52f);
        s.OffBtn = new Sprite { name = "Btn_Off" };
        var btn = Art("Btn", 0.05f, -3.6f);
        btn.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "Btn_On" };
        // The button shows Btn_On but starts with its tk2dButton switched off; OffBtn holds the
        // other sprite.
        btn.AddComponent<tk2dButton>().enabled = false;
        Particles("Particle_Color", "Particle_1", "Particle_2");
        Sounds("Click_S", "Oil_S", "Particle_S", "Machine_S", "Clapping_S");
        Button("Bottle", "Click_Bottle");
        Button("Btn", "Click_Btn");
        Button("Next", "Click_Next");
        // Skip and Next send the same message.
        Button("Skip", "Click_Next");
    }

    static void Serve()
    {
        var s = ScriptOf<Scene3>();
        s.Bowl = Obj("Bowl", 7, -0.18f);
        Art("Mixer", 0, 0, s.Bowl, 2);
        s.Cap = Obj("Cap", 0, 0.6f, s.Bowl);
        s.Glass = Art("Glass", -7, -0.11f, order: 3);
        s.Glass.AddComponent<tk2dButton>().enabled = false;
        s.Glass_Sp = Sprites("Glass", 7);
        s.Ind = Art("Ind", 7, -0.11f, order: 10);
        s.Spoon2 = Obj("Spoon2", 7, 3.59f);
        s.Spoon2.AddComponent<Drag>();
        Scaled(Art("S_Layer", 0, -0.3f, s.Spoon2, 5), 0, 0);
        Obj("Next", 7, 2.9f);
        Particles("Particle_1", "Particle_2");
        Sounds("Click_S", "Click_S2", "Click_S3", "Clapping_S", "Drag_S");
        // The Cap object is a child of the bowl, at (7, 0.42) in the world.
        Button("Cap", "Click_Btn");
        Button("Glass", "Click_glass");
        Button("Next", "Click_Next");
    }

    static void Pipe()
    {
        var s = ScriptOf<Scene4>();
        s.Plate = Obj("Plate", -7, -1.37f);
        s.Piping = Obj("Piping", 0, 6);
        s.Panel = Obj("Panel", 0, -3.8f, active: false);
        s.Cream = Obj("Cream", 0, -0.5f);
        s.Cream.AddComponent<Image>();
        // The cream carries an Image, whose fill starts at 0, and a jelly effect that starts
        // switched off.
        s.Cream.AddComponent<_2dxFX_Jelly>().enabled = false;
        s.Change_Cream = Sprites("Cream", 4);
        Obj("Next", 7, 1.73f);
        Particles("Particle_Cream", "Particle_1");
        Sounds("Powder_S", "Particle_S", "Click_S");
        // Piping is held: Fill_Cream on press and Fill_Stop on release.
        Button("Piping", "Fill_Cream", "Fill_Stop");
        Button("Panel", "Change_Sprite");
        Button("Cream", "Click_Image");
        Button("Next", "Click_Next");
    }

    // Toppings are prefabs that can be dragged and stay where they are dropped.
    static GameObject[] Toppings(string name) => Enumerable.Range(1, 3).Select(i =>
    {
        // Prefab keeps each topping out of the scene's object list; copies are made from it, and
        // the components added here are copied with it.
        var prefab = Engine.Prefab(name + i);
        prefab.tag = "Topings";
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<Drag>();
        return prefab;
    }).ToArray();

    static void Decorate()
    {
        var s = ScriptOf<Scene5>();
        s.Creams = Sprites("Cream", 4);
        s.Cream = Art("Cream", 0, 0.5f, order: 1);
        s.Faces = Toppings("Face");
        s.Horns = Toppings("Horn");
        s.Jelly = Toppings("Jelly");
        s.Sprincle = Toppings("Sprinkle");
        s.Mask = Engine.Prefab("Mask");
        s.Mask.AddComponent<SpriteRenderer>().sortingOrder = 8;
        // Four empty objects at the origin, held by no field.
        foreach (var parent in new[] { "Faces_P", "Horns_P", "Candies_P", "Parent" }) Obj(parent);
        s.Panel5 = Obj("Panel5", 0, -4.4f);
        // Only Panel5 starts active; the four topping panels start switched off.
        s.Panel1 = Obj("Panel1", 0, -3.4f, active: false);
        s.Panel2 = Obj("Panel2", 0, -3.4f, active: false);
        s.Panel3 = Obj("Panel3", 0, -3.4f, active: false);
        s.Panel4 = Obj("Panel4", 0, -3.4f, active: false);
        Obj("Next", 7.77f, 0.99f);
        s.Eat = Obj("Click_Eat", 7, 3.67f);
        s.Rate = Obj("Rate", 7, 0.78f);
        // Yes and Later are children of Rate, which starts at x 7, so they move with it.
        Obj("Yes", -1, -0.6f, s.Rate);
        Obj("Later", 1, -0.6f, s.Rate);
        s.Replay = Obj("Replay", -6.74f, 4.08f);
        s.Home = Obj("Home", 0.04f, 6);
        s.Eat_Again = Obj("Eat_Again", 7, 4.08f);
        Particles("Particle_1");
        Sounds("Click_S", "Click_S2", "Particle_S", "Clapping_S", "Eat_Sound");
        Button("Panel5", "Select_One");
        Button("Panel1", "Click_Face");
        Button("Panel2", "Click_Horn");
        Button("Panel3", "Click_Jellies");
        Button("Panel4", "Click_Sprincle");
        Button("Next", "Click_Next");
        Button("Click_Eat", "Click_Eat");
        Button("Yes", "Click_Yes");
        Button("Later", "Click_Later");
        Button("Replay", "Click_Replay");
        Button("Home", "Click_Home");
        Button("Eat_Again", "Click_Again");
    }
}
