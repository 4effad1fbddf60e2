// The example: does Unity's part for a level of the game, and no more. It holds the build's scene
// list, builds a "Level..." scene as its Unity scene would hold it (the game's scripts with their
// inspector fields set), runs frames and delivers the input and contacts typed on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Build sets menu and bike to null first, so outside a Level scene they stay null, while
    /// camBike, camChild, fuel and timer keep the last level's objects.
    /// </summary>
    public static GameObject bike, camBike, camChild;
    public static GameMenu menu;
    public static Slider fuel;
    public static Text timer;

    /// <summary>
    /// Hit looks tags up here: a trigger tag reaches the bike's scripts as OnTriggerEnter with the
    /// other's Collider, a collision tag as OnCollisionEnter with a Collision; a tag in neither
    /// list fails.
    /// </summary>
    static readonly string[] triggers = { "FuelTank", "TimeTank", "car", "car1" };
    static readonly string[] collisions = { "leftcol", "rightcol", "cube", "deathFish" };

    /// <summary>
    /// The lambdas read the menu field when they run, so each click reaches the current scene's
    /// GameMenu; "soundon" starts soundonok as a coroutine.
    /// </summary>
    static readonly Dictionary<string, Action> clicks = new Dictionary<string, Action>
    {
        { "pause", () => menu.OnClickPause() }, { "resume", () => menu.OnClickResume() },
        { "restart", () => menu.OnClickRestart() }, { "home", () => menu.OnClickHome() },
        { "levels", () => menu.OnClickLevels() }, { "next", () => menu.OnNextClick() },
        { "complete", () => menu.OnClickComplete() }, { "share", () => menu.OnShareClick() },
        { "race", () => menu.OnPressRace() }, { "release", () => menu.OnReleaseRace() },
        { "left", () => menu.OnLeftPress() }, { "right", () => menu.OnRightPress() },
        { "stop", () => menu.Onbtnrelease() }, { "soundon", () => menu.StartCoroutine(menu.soundonok()) },
    };

    /// <summary>
    /// Scene indices follow this order: "Main Menu" is 0, "World1" 1 and, with levels at 9,
    /// "Level1.1" to "Level1.9" are 2 to 10. Build runs as each load takes effect.
    /// </summary>
    static Program()
    {
        Engine.BuildScenes.AddRange(new[] { "Main Menu", "World1" });
        for (int i = 1; i <= LockLevel.levels; i++) Engine.BuildScenes.Add("Level1." + i);
        SceneManager.sceneLoaded += Build;
    }

    // Stands in for the bike's motor and physics, which aren't in the sources.
    class Roll : MonoBehaviour
    {
        /// <summary>
        /// At 60 units per second of scaled time, 60 frames of 1/60 s move the bike 60 along z; at
        /// timeScale 0 it stands still.
        /// </summary>
        void Update()
        {
            var p = transform.position;
            p.z += 60 * Time.deltaTime;
            transform.position = p;
        }
    }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "1.1");
        // Each input line gets the status back; reading stops at the end of input or at "quit".
        string line;
        while ((line = Console.ReadLine()) != null && line != "quit") Console.WriteLine(Command(line));
        PlayerPrefs.Save(); // as Unity does when the game quits
    }

    // What the level-select screen does: store the level and load its scene.
    public static void Start(string level)
    {
        // The load only takes effect on the next Engine.Frame, that is the next "run"; a name
        // missing from BuildScenes loads nothing.
        PlayerPrefs.SetString("PlayLevel", level);
        SceneManager.LoadScene("Level" + level);
    }

    public static string Command(string line)
    {
        // Only the first two words count. "run N" steps N frames of 1/60 s; "key escape" must be
        // the whole line.
        var words = line.Split(' ');
        var arg = words.Length > 1 ? words[1] : "";
        int frames;
        // A run count that isn't a number falls through; a hit counts only while a bike exists and
        // Hit finds a live object, and anything unmatched gets "can't" plus the status.
        if (words[0] == "run" && int.TryParse(arg, out frames))
            for (; frames > 0; frames--) Engine.Frame(1 / 60f);
        else if (line == "key escape") Engine.Press(KeyCode.Escape);
        else if (words[0] == "click" && menu != null && clicks.ContainsKey(arg)) clicks[arg]();
        else if (!(words[0] == "hit" && bike != null && Hit(arg))) return "can't '" + line + "' here\n" + Status();
        return Status();
    }

    // The bike touches the nearest live object with that tag, as a trigger or a collision.
    static bool Hit(string tag)
    {
        var z = bike.transform.position.z;
        // Among active scene objects with the tag, the one nearest the bike along z wins: with the
        // bike at z 30, the checkpoint at 100 beats the one at 200; prefabs are never chosen.
        var other = GameObject.FindGameObjectsWithTag(tag).OrderBy(o => Math.Abs(o.transform.position.z - z)).FirstOrDefault();
        if (other != null && triggers.Contains(tag)) bike.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        else if (other != null && collisions.Contains(tag)) bike.SendMessage("OnCollisionEnter", new Collision(other));
        else return false;
        return true;
    }

    static string On(bool on) { return on ? "on" : "off"; }

    /// <summary>
    /// The level parts appear only while menu is set; fuel shows both fuelgenerate.fuelrecord and
    /// the slider's value.
    /// </summary>
    public static string Status()
    {
        var s = "scene " + SceneManager.GetActiveScene().name;
        if (menu != null)
        {
            var p = camBike.transform.position;
            s += " | z " + bike.transform.position.z.ToString("0.0") + " | panel "
                + (menu.PausePanel.activeSelf ? "pause" : menu.CompletePanel.activeSelf ? "complete"
                : menu.OverPanel.activeSelf ? "over" : menu.GamePlay.activeSelf ? "gameplay" : "none")
                + " | fuel " + fuelgenerate.fuelrecord.ToString("0.0") + " (gauge " + fuel.value.ToString("0.0") + ") | timer " + timer.text;
            s += " | controls " + On(menu.controlbtns.activeSelf) + " | sound " + On(bike.GetComponent<AudioSource>().enabled)
                + " | race " + GameMenu.pressrace + " left " + GameMenu.leftpress + " right " + GameMenu.rightpress
                + " stop " + GameMenu.steerstop + " | bike camera " + On(camChild.activeSelf)
                + ", over camera " + On(camBike.activeSelf) + " at " + p.x + ", " + p.y + ", " + p.z;
        }
        // Keys never set read as 0.
        return s + " | Score " + PlayerPrefs.GetInt("Score") + " BestScore " + PlayerPrefs.GetInt("BestScore")
            + " TotalScore " + PlayerPrefs.GetInt("TotalScore") + " | timeScale " + Time.timeScale
            + " | volume " + AudioListener.volume;
    }

    /// <summary>
    /// Every object sits at height 100; its Collider is what Hit passes to OnTriggerEnter. A prefab
    /// stays out of the scene, as a template for Instantiate.
    /// </summary>
    static GameObject Make(string tag, float x, float z, bool prefab = false)
    {
        var o = prefab ? Engine.Prefab() : new GameObject();
        o.tag = tag;
        o.transform.position = new Vector3(x, 100, z);
        o.AddComponent<Collider>();
        return o;
    }

    /// <summary>
    /// Runs after the load has emptied the object list; scripts get Start and Update in the order
    /// objects and components are created here.
    /// </summary>
    static void Build(Scene scene)
    {
        menu = null;
        bike = null;
        if (!scene.name.StartsWith("Level")) return;
        bike = Make("Player", -27, 0);
        bike.AddComponent<Roll>();
        bike.AddComponent<AudioSource>();
        var bells = new GameObject();
        camBike = new GameObject();
        camChild = new GameObject();
        var points = new GameObject();
        // The points display starts hidden.
        points.SetActive(false);
        timer = new GameObject().AddComponent<Text>();

        bike.AddComponent<KillZone>();
        bike.AddComponent<WallCrashHandler>();
        bike.AddComponent<fuelcoll>().fuelbell = bells.AddComponent<AudioSource>();
        var clock = bike.AddComponent<timecoll>();
        clock.TimeTanker = Make("TimeTank", -27, 0, true);
        clock.Bike = bike;
        clock.showtiem = timer;
        clock.timebell = bells.AddComponent<AudioSource>();
        var scorer = bike.AddComponent<CheckpointScorer>();
        scorer.points = points;
        scorer.pointbell = bells.AddComponent<AudioSource>();
        var track = bike.AddComponent<repeatTrack1>();
        track.Bike = bike;
        track.camBike = camBike;
        track.child = camChild;
        // Each of the ten fields vic1 to vic10 is set by name to its own car1 prefab.
        for (int i = 1; i <= 10; i++) typeof(repeatTrack1).GetField("vic" + i).SetValue(track, Make("car1", -27, 0, true));

        menu = new GameObject().AddComponent<GameMenu>();
        menu.GamePlay = new GameObject();
        menu.PausePanel = new GameObject();
        menu.CompletePanel = new GameObject();
        menu.OverPanel = new GameObject();
        menu.controlbtns = new GameObject();
        menu.Showcore = new GameObject().AddComponent<Text>();
        menu.GOscore = new GameObject().AddComponent<Text>();
        menu.ShowBestScore = new GameObject().AddComponent<Text>();
        menu.bike = bike;

        var tanks = new GameObject().AddComponent<fuelgenerate>();
        tanks.fueltank = Make("FuelTank", -27, 0, true);
        tanks.Bike = bike;
        tanks.fuel = fuel = new GameObject().AddComponent<Slider>();

        // Five track pieces at z 0, 510.5, 1021, 1531.5 and 2042, each given the bike's transform.
        for (int i = 0; i < 5; i++) Make("track", -27, i * 510.5f).AddComponent<TrackScript>().bike = bike.transform;
        // Fifty checkpoints, one every 100 units from z 100 to 5000.
        for (int z = 100; z <= 5000; z += 100) Make("car", -27, z);
        // The walls stand ten units either side of the lane at x -27.
        Make("leftcol", -37, 0);
        Make("rightcol", -17, 0);
        Make("cube", -27, 150);
        Make("deathFish", -27, 250);
    }
}
