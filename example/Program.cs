// The start: plays Unity's part for one short run of the game and prints what each step shows.
using UnityEngine;

scenes.register();
Host.load(0);
// The first frame calls Start on every script of the menu before any step reads it.
Host.frame();
GameObject consent = GameObject.Find("tiaokuan");
step("menu: consent shown " + consent.activeSelf);
consent.GetComponent<TiaoKuan>().TongYi();
step("consent agreed: shown " + consent.activeSelf + ", tongyi " + PlayerPrefs.GetInt("tongyi"));
GameObject.Find("play").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
// A scene load asked for by a click waits for the end of a frame, and the second frame then runs
// Start on the level's scripts.
Host.frame();
Host.frame();
step("play: level " + Host.active + ", enemies " + GameObject.Find("counter").GetComponent<decider>().noofenemy);
aimlookat launcher = GameObject.Find("aim").GetComponent<aimlookat>();
Host.pointer = new Vector3(30, 40);
Host.down = true;
Host.frame();
step("press: aim shown " + launcher.aim.activeSelf);
// The last frame cleared the press, so this frame sees only the release.
Host.up = true;
Host.frame();
Vector2 force = launcher.player.totalForce;
step("release: player pushed (" + force.x + ", " + force.y + "), aim shown " + launcher.aim.activeSelf);
// Child 0 of enemy1 is its head, the first part that scenes.level makes for it.
Host.collide(launcher.player.gameObject, GameObject.Find("enemy1").transform.GetChild(0).gameObject);
step("hit: enemy blood shown " + GameObject.Find("blood").activeSelf + ", win panel shown " + GameObject.Find("winpanel").activeSelf);
GameObject.Find("ui").GetComponent<UiController>().nextlevel();
Host.frame();
step("next: level " + Host.active);

static void step(string shown)
{
    System.Console.WriteLine("== " + shown);
}
