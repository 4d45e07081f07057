// The start: does the engine's part, building a level and running its frames, and plays the
// snail's and the leaderboard's jobs. An optional argument names the platform.
using System;
using UnityEngine;

public static class Program {
    public static GameObject frog;
    /// <summary>
    /// Places a tagged object at (x, y, 0) with a BoxCollider2D, the collider type that
    /// Physics2D.Linecast and GetComponent&lt;Collider2D&gt;() find.
    /// </summary>
    public static GameObject Spawn(string tag, float x, float y) {
        GameObject go = new GameObject { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>();
        return go;
    }
    /// <summary>
    /// Enemies sit at height 1; the body and circle collider come after the box, so
    /// GetComponent&lt;Collider2D&gt;() still returns the box.
    /// </summary>
    public static GameObject Enemy(string tag, float x) {
        GameObject go = Spawn(tag, x, 1);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>();
        return go;
    }
    public static SnailEnamy BuildLevel() {
        // Managers go first because AddComponent runs Awake at once, so their static instances and
        // isplay are set before the other objects exist.
        GameObject managers = new GameObject();
        managers.AddComponent<Uimanager>();
        managers.AddComponent<ItemManager>();
        managers.AddComponent<LeaderboardController>().idLeaderboardIOS = "best_score";
        Spawn("Player", -3, 1).AddComponent<PlayerMoving>();
        // Six ground tiles, x 0 to 5 inclusive, on the "title" layer.
        for (int x = 0; x <= 5; x++) {
            Spawn("", x, 0).layer = LayerMask.NameToLayer("title");
        }
        frog = Enemy("frog", 8);
        frog.AddComponent<FlogEnamy>();
        GameObject go = Enemy("snail", 2);
        SnailEnamy snail = go.AddComponent<SnailEnamy>();
        snail.amin = go.AddComponent<Animator>();
        snail.speed = 1;
        snail.killenamyefct = new GameObject();
        // A child at local (0.6, -1) that follows the snail's facing: with the snail at (2, 1) it
        // is at (2.6, 0) for scale x 1 and at (1.4, 0) for -1.
        snail.taget = new GameObject().transform;
        snail.taget.parent = go.transform;
        snail.taget.localPosition = new Vector3(0.6f, -1, 0);
        return snail;
    }
    public static void Run(float seconds) {
        // Rounding turns seconds into whole 0.1 s frames despite float error: 0.2 gives 2 frames
        // and 5 gives 50.
        for (int i = 0; i < Math.Round(seconds * 10); i++) {
            Engine.Step(0.1f);
        }
    }
    public static void Main(string[] args) {
        if (args.Length > 0) {
            // The argument must be an exact RuntimePlatform name, or Enum.Parse throws; without it
            // the platform stays LinuxPlayer.
            Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
        }
        SnailEnamy snail = BuildLevel();
        Transform at = snail.transform;
        Run(0.2f);
        Console.WriteLine($"{Application.platform}, signed in: {GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED || Social.localUser.authenticated}");
        Run(5);
        Console.Write($"Snail {Uimanager.instance.enmylength} walks to the end and back to x {at.position.x:0.0}, facing {at.localScale.x}, ");
        Uimanager.isplay = false;
        Run(1);
        Console.WriteLine($"out of play {at.position.x:0.0}");
        Uimanager.isplay = true;
        snail.Die();
        Console.Write($"Stomped: style {snail.CheckStyle()}; ");
        snail.Die();
        Run(0.5f);
        // Engine.Call invokes OnTriggerEnter2D on each snail component that has it, passing the
        // frog's box collider.
        snail.gameObject.SendMessage("OnTriggerEnter2D", frog.GetComponent<Collider2D>());
        Console.WriteLine($"kicked off the ledge to {at.position.x:0.0}, frog out: score {Uimanager.instance.score}");
        snail.Die();
        Run(6);
        snail.Again();
        Console.Write($"Stopped, 6 s later style {snail.CheckStyle()}, shell {snail.amin.GetBool("issnail")}; Again: call {snail.call}, ");
        Run(0.1f);
        Console.WriteLine($"then {snail.call}");
        LeaderboardController.Instance.ShowLeaderboar();
    }
}
