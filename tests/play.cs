/*
 * Plays the game's scripts on the example scenes through Host and checks each step by the objects'
 * state, PlayerPrefs, Host.log and the sound flags. Every test begins with launch, which clears
 * saved values, the SDK singleton's fields, the pointer and the log, so no test sees another's
 * state. The helpers reach objects by name and by child index, as scenes.cs builds them. Frames
 * are driven by hand: press and release each run one frame, and Host.frame with a number of
 * seconds moves the clock for coroutines waiting on WaitForSeconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one player loop for the process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played on the example's scenes as a player would, then the rules that the jobs rest on.
/// </summary>
public class play
{
    // A first launch: nothing saved, the default channel, the pointer still and off the UI.
    static void launch(int scene)
    {
        PlayerPrefs.DeleteAll();
        // The SDK instance lives for the whole process, so its fields are reset here; the first
        // GetInstance also hands its CallBack to AdSdk.
        SDKManager sdk = SDKManager.GetInstance();
        sdk.symbol = "";
        sdk.videoState = "";
        sdk.winCount = 0;
        Host.pointer = new Vector3(0, 0);
        Host.overUI = false;
        // Cleared so that the checks on Host.log and ads see only this test's lines.
        Host.log.Clear();
        // Registering again only overwrites the same four build indexes.
        scenes.register();
        open(scene);
    }

    static void open(int scene)
    {
        Host.load(scene);
        // One frame, so every script's Start has run before the test looks.
        Host.frame();
    }

    static GameObject find(string name) => GameObject.Find(name);
    static GameObject part(string owner, int index) => find(owner).transform.GetChild(index).gameObject;
    static bool limp(string owner, int index) => !part(owner, index).GetComponent<Rigidbody2D>().freezeRotation;
    /// <summary>
    /// Child 0 of the owner is its head, and the blood object is the head's first child.
    /// </summary>
    static bool bloodshown(string owner) => find(owner).transform.GetChild(0).GetChild(0).gameObject.activeSelf;
    static decider counter => find("counter").GetComponent<decider>();
    static aimlookat launcher => find("aim").GetComponent<aimlookat>();
    static UiController ui => find("ui").GetComponent<UiController>();
    static Audiomanager sounds => Audiomanager.Instance;
    /// <summary>
    /// The ad requests in the order AdSdk logged them, each as "ad type/id".
    /// </summary>
    static string[] ads => Host.log.Where(l => l.StartsWith("ad ")).ToArray();

    static void click(GameObject owner, string button)
    {
        // Transform.Find looks only at direct children, so owner must be the switch object itself.
        owner.transform.Find(button).GetComponent<Button>().onClick.Invoke();
    }

    static bool shown(GameObject owner, string button)
    {
        return owner.transform.Find(button).gameObject.activeSelf;
    }

    static void press(float x, float y)
    {
        Host.pointer = new Vector3(x, y);
        Host.down = true;
        Host.frame();
    }

    static void release()
    {
        Host.up = true;
        Host.frame();
    }

    static void hitenemy(string enemy)
    {
        // The player's body, child 0 of playgame, against the enemy's body, child 1.
        Host.collide(part("playgame", 0), part(enemy, 1));
    }

    [Fact]
    public void consent_is_asked_until_agreed()
    {
        launch(0);
        GameObject consent = find("tiaokuan");
        TiaoKuan screen = consent.GetComponent<TiaoKuan>();
        screen.OpenYinSi();
        screen.OpenYongHu();
        screen.BuTongYi();
        Assert.Equal(new[] { "Application.OpenURL http://203.0.113.10:8001/privacy/privacy_game.html",
            "Application.OpenURL http://203.0.113.10:8001/privacy/user_agreement_game.html", "Application.Quit" }, Host.log);
        // Nothing was agreed, so the reopened menu shows the consent again.
        open(0);
        consent = find("tiaokuan");
        Assert.True(consent.activeSelf);
        consent.GetComponent<TiaoKuan>().TongYi();
        Assert.False(consent.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("tongyi"));
        open(0);
        // GameObject.Find skips inactive objects, so null means the consent stays hidden once
        // agreed.
        Assert.Null(find("tiaokuan"));
    }

    [Fact]
    public void sound_switches_flip_the_saved_choice_and_every_scene_keeps_it()
    {
        launch(0);
        GameObject menuswitch = find("sound");
        // With no saved mic value, mic_Off starts hidden.
        Assert.False(shown(menuswitch, "mic_Off"));
        click(menuswitch, "mic_On");
        Assert.Equal(1, PlayerPrefs.GetInt("mic"));
        Assert.True(menuswitch.GetComponent<AudioSource>().mute);
        Assert.True(shown(menuswitch, "mic_Off") && !shown(menuswitch, "mic_On"));

        // Reopening checks that the new scene's sounds read the saved choice back.
        open(0);
        Assert.All(find("sounds").GetComponents<AudioSource>(), s => Assert.True(s.mute));
        Assert.False(shown(find("sound"), "mic_On"));

        open(1);
        Assert.All(find("sounds").GetComponents<AudioSource>(), s => Assert.True(s.mute));
        GameObject levelswitch = find("sound");
        AudioSource own = levelswitch.GetComponent<AudioSource>();
        Assert.True(own.mute && !shown(levelswitch, "mic_On"));
        click(levelswitch, "mic_Off");
        Assert.True(!own.mute && !shown(levelswitch, "mic_Off"));
        Assert.Equal(0, PlayerPrefs.GetInt("mic"));
        click(levelswitch, "mic_On");
        Assert.True(own.mute);

        // Transform.Find also returns inactive children, so this reaches the switch inside the
        // hidden setUI, which GameObject.Find would miss.
        GameObject panel = counter.transform.Find("setui").Find("setUI").Find("mic").gameObject;
        click(panel, "mic_Off");
        Assert.All(find("sounds").GetComponents<AudioSource>(), s => Assert.False(s.mute));
        Assert.Equal(0, PlayerPrefs.GetInt("mic"));
        click(panel, "mic_On");
        Assert.All(find("sounds").GetComponents<AudioSource>(), s => Assert.True(s.mute));
    }

    [Fact]
    public void play_and_resume_open_the_saved_level()
    {
        launch(0);
        find("play").GetComponent<Button>().onClick.Invoke();
        Host.frame();
        Assert.Equal(1, Host.active);

        // A saved level of 2 makes play open level 2.
        PlayerPrefs.SetInt("level", 2);
        open(0);
        find("play").GetComponent<Button>().onClick.Invoke();
        Host.frame();
        Assert.Equal(2, Host.active);

        open(0);
        // The start button only shows loading; the next frame starts its script, and the level it
        // asks for is loaded by the end of that same frame.
        find("start").GetComponent<Button>().onClick.Invoke();
        Host.frame();
        Assert.Equal(2, Host.active);
    }

    [Fact]
    public void more_games_reaches_the_sdk()
    {
        launch(0);
        find("moregame").GetComponent<Button>().onClick.Invoke();
        Assert.Contains("more games", Host.log);
    }

    [Fact]
    public void the_launcher_aims_at_the_pointer_and_flings_the_player()
    {
        launch(1);
        // The assert below expects a turn of 90 degrees about forward: AngleAxis gives z =
        // sin(45°) = √0.5 ≈ 0.7071.
        press(0, 10);
        Assert.True(launcher.aim.activeSelf);
        Assert.Equal(System.MathF.Sqrt(0.5f), launcher.transform.rotation.z, 4);
        Assert.False(limp("playgame", 0));
        release();
        // The pointer was 10 above the launcher and scenes.level set power 2, giving a push of 20
        // upward.
        Assert.Equal(20, launcher.player.totalForce.y);
        Assert.True(limp("playgame", 0) && limp("playgame", 1));
        Assert.False(launcher.aim.activeSelf);
    }

    [Fact]
    public void spending_every_shot_loses_after_a_delay()
    {
        launch(1);
        decider d = counter;
        // A release with no press still spends a shot, so only the first shot object hides.
        release();
        Assert.Equal(new[] { true, true, false }, d.count.Select(c => c.activeSelf));
        release();
        release();
        Assert.All(d.count, c => Assert.False(c.activeSelf));
        // All three shots spent leave only Diamond1 shown.
        Assert.Equal(new[] { true, false, false }, new[] { d.Diamond1, d.Diamond2, d.Diamond3 }.Select(c => c.activeSelf));
        // The loss waits on the clock: still hidden after 1 more second, shown after 2.
        Host.frame(1);
        Assert.False(d.losspanel.activeSelf);
        Host.frame(1);
        Assert.True(d.losspanel.activeSelf);
        Assert.False(launcher.gameon);
        Assert.True(sounds.lostsound.isPlaying);
        // The loss asks for exactly one ad, type 3 with id 1001.
        Assert.Equal(new[] { "ad 3/1001" }, ads);
    }

    [Fact]
    public void hitting_the_last_enemy_wins()
    {
        launch(1);
        release();
        hitenemy("enemy1");
        Assert.True(bloodshown("enemy1"));
        Assert.False(limp("enemy1", 0));
        Assert.True(limp("enemy1", 1));
        Assert.True(sounds.diesound.isPlaying);
        Assert.True(counter.winpanel.activeSelf);
        // A win on the first shot keeps all three diamonds, D1 to D3, findable.
        Assert.All(new[] { "D1", "D2", "D3" }, n => Assert.NotNull(find(n)));
        Assert.True(sounds.wonsound.isPlaying);
        Assert.Equal(new[] { "ad 3/1001" }, ads);
    }

    [Fact]
    public void touching_a_hostage_loses()
    {
        launch(1);
        Host.collide(part("playgame", 0), part("hostage", 1));
        Assert.True(bloodshown("hostage"));
        Assert.False(limp("hostage", 0));
        Assert.True(limp("hostage", 1));
        Assert.True(counter.losspanel.activeSelf);
        Assert.False(counter.gameon);
    }

    [Fact]
    public void touching_a_crate_leaves_its_pickup()
    {
        launch(1);
        // The head touches the crate; the crate is removed at once and its pickup cloned at the
        // crate's position (5, 2).
        Host.collide(part("playgame", 1), find("crate"));
        Assert.Null(find("crate"));
        Assert.Equal(new Vector3(5, 2), find("poop(Clone)").transform.position);
    }

    [Fact]
    public void next_level_saves_and_loads_and_restart_reloads()
    {
        launch(1);
        ui.nextlevel();
        Assert.True(sounds.nextsound.isPlaying);
        Host.frame();
        Assert.Equal(2, Host.active);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Equal(1, PlayerPrefs.GetInt("level2"));
        // The first nextlevel asks for no ad; the second one asks for ad 3/1001.
        Assert.Empty(ads);
        ui.nextlevel();
        Host.frame();
        Assert.Equal(3, Host.active);
        Assert.Equal(0, PlayerPrefs.GetInt("level2"));
        Assert.Equal(new[] { "ad 3/1001" }, ads);

        decider old = counter;
        ui.restart();
        Host.frame();
        Assert.Equal(3, Host.active);
        // A reload builds a new decider, so NotSame shows that the scene really was rebuilt.
        Assert.NotSame(old, counter);
        Assert.Equal(1, PlayerPrefs.GetInt("level3"));
        // The first restart set level3 to 1; this second one sets it back to 0.
        ui.restart();
        Assert.Equal(0, PlayerPrefs.GetInt("level3"));
    }

    [Fact]
    public void level_screens_ask_for_ads_and_pages()
    {
        launch(2);
        ui.ShowAd();
        ui.ShowPrivacyPolicy();
        counter.OpenSet();
        Assert.True(counter.setUI.activeSelf);
        counter.CloseSet();
        Assert.False(counter.setUI.activeSelf);
        Assert.Contains("Application.OpenURL http://203.0.113.10:8001/privacy/privacy_game.html", Host.log);
        Assert.Equal(new[] { "ad 3/1001", "ad 3/1001" }, ads);
    }

    [Fact]
    public void restart_and_back_ask_for_ads_by_level_and_channel()
    {
        launch(1);
        decider old = counter;
        old.RestartGame();
        Host.frame();
        Assert.NotSame(old, counter);
        Assert.Empty(ads);

        open(2);
        old = counter;
        old.RestartGame();
        Host.frame();
        Assert.NotSame(old, counter);
        SDKManager.GetInstance().symbol = "233";
        old = counter;
        old.RestartGame();
        Host.frame();
        Assert.NotSame(old, counter);
        // Restart asks for nothing on level 1, for 4/2001 on level 2, and for 5/3001 on level 2
        // with the 233 channel.
        Assert.Equal(new[] { "ad 4/2001", "ad 5/3001" }, ads);

        SDKManager.GetInstance().symbol = "OPPO";
        counter.BackMain();
        Host.frame();
        Assert.Equal(0, Host.active);
        // With OPPO, BackMain asked for no ad and went to the menu; with the default channel it
        // asks for 3/1001 instead.
        Host.load(2);
        SDKManager.GetInstance().symbol = "";
        counter.BackMain();
        Assert.Equal(new[] { "ad 4/2001", "ad 5/3001", "ad 3/1001" }, ads);
    }

    [Fact]
    public void a_watched_video_skips_the_level_or_gives_a_shot_back()
    {
        launch(1);
        // AdSdk reports the ad as watched at once, and one frame later level 2 is open.
        counter.Skip();
        Host.frame();
        Assert.Equal(2, Host.active);

        release();
        release();
        release();
        Host.frame(2);
        Assert.True(counter.losspanel.activeSelf);
        // The shot comes back after more than 0.25 seconds and no more than 0.75, when the loss
        // panel hides and the first shot object shows again.
        ui.Again();
        Host.frame(0.25f);
        Assert.True(counter.losspanel.activeSelf);
        Host.frame(0.5f);
        Assert.False(counter.losspanel.activeSelf);
        Assert.True(counter.count[0].activeSelf);
        press(0, 10);
        release();
        Assert.Equal(20, launcher.player.totalForce.y);
        Assert.False(counter.count[0].activeSelf);
    }

    [Fact]
    public void an_enemy_dies_once_and_never_by_its_own_parts()
    {
        launch(2);
        decider d = counter;
        // Two parts of the same enemy touching count no death.
        Host.collide(part("enemy1", 0), part("enemy1", 1));
        Assert.Equal(0, d.died);
        Assert.False(bloodshown("enemy1"));
        Host.collide(find("block"), part("enemy1", 0));
        // The block contact and the player's hit together count a single death.
        hitenemy("enemy1");
        Assert.Equal(1, d.died);
        Assert.False(d.winpanel.activeSelf);
        // An enemy1 part against enemy2's head kills the second and last enemy of level 2, and the
        // win panel shows.
        Host.collide(part("enemy1", 1), part("enemy2", 0));
        Assert.Equal(2, d.died);
        Assert.True(d.winpanel.activeSelf);
    }

    [Fact]
    public void nothing_launches_over_the_ui_or_after_the_game_ended()
    {
        launch(1);
        Host.overUI = true;
        press(0, 10);
        Assert.False(launcher.aim.activeSelf);
        release();
        // Over the UI neither the press nor the release pushes the player or makes it limp.
        Assert.Equal(0, launcher.player.totalForce.y);
        Assert.False(limp("playgame", 0));

        Host.overUI = false;
        hitenemy("enemy1");
        // After the win, a press and release no longer push the player.
        press(0, 10);
        release();
        Assert.Equal(0, launcher.player.totalForce.y);
    }

    [Fact]
    public void a_win_on_the_last_shot_stays_a_win_and_results_cycle_their_ads()
    {
        launch(1);
        release();
        release();
        hitenemy("enemy1");
        // Won on the third shot: D3 is gone and D2 stays.
        Assert.Null(find("D3"));
        Assert.NotNull(find("D2"));

        open(1);
        release();
        release();
        release();
        hitenemy("enemy1");
        // Two seconds pass so a loss from the spent shots would have shown, but the win holds.
        Host.frame(2);
        Assert.False(counter.losspanel.activeSelf);
        Assert.False(sounds.lostsound.isPlaying);
        counter.ResShow();
        counter.ResShow();
        // Four requests in all over the two wins and the two ResShow calls, in the order they were
        // made.
        Assert.Equal(new[] { "ad 3/1001", "ad 3/1001", "ad 4/2001", "ad 3/1001" }, ads);
    }
}
