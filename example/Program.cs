// Does the engine's part: builds the scenes Open, LevelOne and GameOver in code, as their scene
// files would hold them, then plays one frame for each line of standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Each builder runs in SceneManager.Change after the engine's lists are cleared; the
    /// GameObject constructor puts every object it makes into Engine.objects, so those objects form
    /// the new scene.
    /// </summary>
    public static void RegisterScenes()
    {
        SceneManager.scenes["Open"] = () =>
        {
            new GameObject("Menu").AddComponent<GameScript>();
            new GameObject("Exit").AddComponent<Quit.ExitClickHandler>();
        };
        SceneManager.scenes["LevelOne"] = () =>
        {
            var manager = new GameObject("GameManager").AddComponent<GameManager>();
            manager.target = 2;
            manager.gotoS = "Open";
            // Layer 8 is the one bit in groundLayer (1 << 8 = 256); the 100 by 1 box at y -1 spans
            // y -1.5 to -0.5, so its top is at the GroundCheck's world y.
            var ground = Place(new GameObject("Ground") { layer = 8 }, 0, -1);
            ground.AddComponent<Collider2D>().size = new Vector2(100, 1);

            var player = new GameObject("PlayerPrefab") { tag = "Player" };
            var script = player.AddComponent<Player>();
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<Collider2D>();
            // These are children of the player, so they move with it: the ShootPoint sits 0.6 to
            // its right and the GroundCheck half a unit below.
            script.ShootPoint = Place(new GameObject("ShootPoint"), 0.6f, 0, player);
            script.groundCheck = Place(new GameObject("GroundCheck"), 0, -0.5f, player).transform;
            script.Bullet = Prefab("Bullet", "Bullet");
            script.Bullet.AddComponent<Rigidbody2D>();
            script.Bullet.AddComponent<Collider2D>().size = new Vector2(0.2f, 0.2f);
            script.jumpSound = Prefab("JumpSound");
            script.xForce = 100;
            script.maxSpeedX = 5;
            script.yForce = 500;
            script.distance = 0.5f;
            script.groundLayer = 1 << 8;

            var monster = Place(new GameObject("Monster"), 5, 0);
            var chaser = monster.AddComponent<Monster>();
            monster.AddComponent<Rigidbody2D>();
            monster.AddComponent<Collider2D>();
            chaser.HitSound = Prefab("HitSound");
            chaser.DieSound = Prefab("DieSound");

            var coin = Place(new GameObject("Coin"), -3, 0);
            coin.AddComponent<Dead>();
            coin.AddComponent<Collider2D>();
        };
        SceneManager.scenes["GameOver"] = () => new GameObject("GameOver").AddComponent<Restart>();
    }

    static GameObject Place(GameObject obj, float x, float y, GameObject parent = null)
    {
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    // A prefab is kept out of the scene: only its clones are in it.
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        var prefab = new GameObject(name) { tag = tag };
        // The constructor already added it to Engine.objects; removing it keeps Frame from running
        // its scripts or collider and keeps Find from returning it, while Instantiate's clones
        // stay in.
        Engine.objects.Remove(prefab);
        return prefab;
    }

    public static void Main()
    {
        RegisterScenes();
        // LoadScene only queues the name; this Frame builds the menu in SceneManager.Change before
        // the first input line is read.
        SceneManager.LoadScene("Open");
        Engine.Frame();
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Each line holds the keys for one frame: a key missing from the next line is
            // released, and a key kept on consecutive lines counts as pressed only on the first.
            // Enum.IsDefined drops numeric words such as "7", which TryParse accepts.
            Input.held.Clear();
            foreach (var word in words)
                if (Enum.TryParse(word, out KeyCode key) && Enum.IsDefined(key)) Input.held.Add(key);
            // These are looked up before the frame, in the scene the previous frame left loaded;
            // in any other scene they are null and the commands do nothing.
            var menu = GameObject.Find("Menu")?.GetComponent<GameScript>();
            var exit = GameObject.Find("Exit")?.GetComponent<Quit.ExitClickHandler>();
            if (words.Contains("Start")) menu?.StartGame();
            if (words.Contains("Quit")) menu?.QuitGame();
            if (words.Contains("Click")) exit?.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Left });
            if (words.Contains("RightClick")) exit?.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Right });
            Engine.Frame();

            var manager = GameObject.Find("GameManager")?.GetComponent<GameManager>();
            var monster = GameObject.Find("Monster")?.GetComponent<Monster>();
            // The score and life appear only while their objects exist; each object follows with
            // its world position rounded to two decimals.
            Console.WriteLine(SceneManager.loaded + (manager == null ? "" : " score " + manager.score) + (monster == null ? "" : " life " + monster.life)
                + string.Concat(Engine.objects.Select(o => $" {o.name}({o.transform.position.x:0.##},{o.transform.position.y:0.##})")));
        }
        Console.WriteLine(Application.isQuitting ? "The game quit" : "End of input");
    }
}
