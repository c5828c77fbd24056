/*
 * Builds every scene's objects in code and registers each builder with Host under its build index,
 * so Host.load can clear one scene and run the builder of the next. Every builder adds its own
 * sounds object, and the level builder wires the decider's panels, the launcher and its ragdoll,
 * the enemies, a hostage, a crate with its pickup and the UI. Objects join Host.objects as they
 * are constructed, so anything that must stay out of the scene is taken off that list by hand.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the scenes that the editor would hold, built in code and registered by build index.
/// 0 is the menu; 1 to 3 are levels with as many enemies as their index.
/// </summary>
public static class scenes
{
    public static void register()
    {
        Host.scenes[0] = menu;
        for (int n = 1; n <= 3; n++)
        {
            // Copied into a local so each lambda keeps its own count; capturing n itself would
            // give every level the value n has after the loop, 4.
            int enemies = n;
            Host.scenes[n] = () => level(enemies);
        }
    }

    static GameObject make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        // With no parent, parent?.transform is null and the object stays at the root.
        o.transform.parent = parent?.transform;
        return o;
    }

    static GameObject button(string name, GameObject parent, UnityAction click = null)
    {
        Button b = make(name, parent).AddComponent<Button>();
        if (click != null)
        {
            b.onClick.AddListener(click);
        }
        return b.gameObject;
    }

    // A ragdoll part: its rotation stays frozen until it goes limp.
    static GameObject part(string name, GameObject parent, string tag = "Untagged")
    {
        GameObject o = make(name, parent, tag);
        o.AddComponent<Rigidbody2D>().freezeRotation = true;
        return o;
    }

    static void sounds()
    {
        GameObject o = make("sounds");
        Audiomanager a = o.AddComponent<Audiomanager>();
        a.nextsound = o.AddComponent<AudioSource>();
        a.diesound = o.AddComponent<AudioSource>();
        a.lostsound = o.AddComponent<AudioSource>();
        a.wonsound = o.AddComponent<AudioSource>();
    }

    // A sound switch: an AudioSource and the Buttons mic_On and mic_Off.
    static GameObject soundswitch(string name, GameObject parent = null)
    {
        GameObject o = make(name, parent);
        o.AddComponent<AudioSource>();
        button("mic_On", o);
        button("mic_Off", o);
        return o;
    }

    static void menu()
    {
        sounds();
        levelloder loader = make("menu").AddComponent<levelloder>();
        make("tiaokuan").AddComponent<TiaoKuan>();
        button("moregame", null).AddComponent<MoreGame>();
        soundswitch("sound").AddComponent<SoundControl>();
        GameObject loading = make("loading");
        loading.AddComponent<StartGame>();
        // Hidden after StartGame is added, so Awake has already run, but Host.frame starts only
        // scripts on active objects, so StartGame's Start waits until the start button shows
        // loading.
        loading.SetActive(false);
        button("play", null, loader.PlayGame);
        button("start", null, () => loading.SetActive(true));
    }

    static void level(int enemies)
    {
        sounds();
        GameObject counter = make("counter");
        decider d = counter.AddComponent<decider>();
        // setUI sits under setui, which sits under counter; the tests reach the in-level switch
        // through those child names.
        d.setUI = make("setUI", make("setui", counter));
        soundswitch("mic", d.setUI);
        // Hidden after the mic switch is built inside it, so the switch's objects exist but are
        // inactive in hierarchy until setUI is shown.
        d.setUI.SetActive(false);
        d.count = new List<GameObject> { make("shot1", counter), make("shot2", counter), make("shot3", counter) };
        d.winpanel = make("winpanel", counter);
        make("D1", d.winpanel);
        make("D2", d.winpanel);
        make("D3", d.winpanel);
        d.losspanel = make("losspanel", counter);

        aimlookat launcher = make("aim").AddComponent<aimlookat>();
        launcher.power = 2;
        launcher.aim = make("arrow", launcher.gameObject);
        launcher.playgame = make("playgame");
        launcher.playgame.AddComponent<jointon>();
        // The body becomes child 0 of playgame and the head child 1; the tests pick parts by child
        // index, so this order matters.
        launcher.player = part("body", launcher.playgame, "Player").GetComponent<Rigidbody2D>();
        part("head", launcher.playgame, "Player");

        for (int i = 1; i <= enemies; i++)
        {
            GameObject enemy = make("enemy" + i);
            // Heads come first and bodies second here too, and the blood object is parented to the
            // head, so GetChild(0).GetChild(0) of an enemy reaches its blood.
            GameObject head = part("head", enemy, "emeny");
            head.AddComponent<aimandshoot>();
            part("body", enemy, "emeny").AddComponent<aimandshoot>();
            enemy.AddComponent<bloodon>().blood = new List<GameObject> { make("blood", head) };
        }
        GameObject captive = make("hostage");
        GameObject face = part("head", captive);
        face.AddComponent<hostage>();
        part("body", captive).AddComponent<hostage>();
        captive.AddComponent<hostageblood>().blood = new List<GameObject> { make("blood", face) };

        craft crate = make("crate").AddComponent<craft>();
        crate.transform.position = new Vector3(5, 2);
        // A prefab: it stays out of the scene until it is instantiated.
        crate.poop = make("poop");
        // Taking it off Host.objects hides it from GameObject.Find and from the frame loop, while
        // Instantiate can still copy it.
        Host.objects.Remove(crate.poop);
        make("block", null, "block");
        make("ui").AddComponent<UiController>();
        soundswitch("sound").AddComponent<SoundManager>();
    }
}
