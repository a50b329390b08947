/*
 * Drives the game's scripts through Engine.Frame: each test loads a scene, holds keys for some
 * frames and checks the objects it finds by name. The constructor registers the scenes again and
 * clears the quit flag, because that static state carries over from the previous test. Load queues
 * a scene and then plays one empty frame, since only the SceneManager.Change at the end of a frame
 * builds the scene. Play replaces the held keys before running its frames, so keys passed to one
 * call are released in the next.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state is static: the tests stay in this one class, which runs them one at a time.
public class GameTests
{
    public GameTests()
    {
        Program.RegisterScenes();
        Application.isQuitting = false;
    }

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Play(1);
    }

    static void Play(int frames, params KeyCode[] keys)
    {
        // A key named in two consecutive calls counts as pressed only in the first frame of the
        // first call, because GetKeyDown compares with the previous frame's keys.
        Input.held = new(keys);
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    /// <summary>
    /// Throws if no object of that name is loaded.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static bool Has(string name) => GameObject.Find(name) != null;

    [Fact]
    public void MenuQuitsOrStartsTheLevel()
    {
        Load("Open");
        Get<GameScript>("Menu").QuitGame();
        Assert.True(Application.isQuitting);
        Get<GameScript>("Menu").StartGame();
        Play(1);
        Assert.Equal("LevelOne", SceneManager.loaded);
    }

    [Fact]
    public void ExitQuitsOnALeftClickOnly()
    {
        Load("Open");
        var exit = Get<Quit.ExitClickHandler>("Exit");
        exit.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Right });
        Assert.False(Application.isQuitting);
        exit.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Left });
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void RunningSpeedsUpToTheTopSpeedAndStopsDead()
    {
        Load("LevelOne");
        var body = Get<Rigidbody2D>("PlayerPrefab");
        Play(1, KeyCode.RightArrow);
        Assert.InRange(body.velocity.x, 1, 4);
        Play(5, KeyCode.RightArrow);
        Assert.Equal(Get<Player>("PlayerPrefab").maxSpeedX, body.velocity.x);
        Play(1);
        Assert.Equal(0, body.velocity.x);
    }

    [Fact]
    public void JumpingLeavesTheGroundOnlyFromTheGround()
    {
        Load("LevelOne");
        var body = Get<Rigidbody2D>("PlayerPrefab");
        Play(1, KeyCode.Space);
        Assert.True(Has("JumpSound(Clone)"));
        Play(3);
        float speed = body.velocity.y;
        Assert.True(speed > 0 && !Get<Player>("PlayerPrefab").grounded);
        Play(1, KeyCode.Space);
        Assert.Equal(speed, body.velocity.y);
    }

    [Fact]
    public void BulletsFlyTheWayThePlayerLastFacedForThreeSeconds()
    {
        Load("LevelOne");
        // Lifts the player ten units above the coin, which otherwise takes bullets fired left, as
        // the coin test below shows.
        GameObject.Find("PlayerPrefab").transform.position = new Vector3(0, 10, 0);
        Play(1, KeyCode.LeftArrow);
        Play(1, KeyCode.F);
        // The empty frame between the two F frames makes the second F a new press.
        Play(1);
        Play(1, KeyCode.F);
        var bullets = Engine.objects.FindAll(o => o.name == "Bullet(Clone)");
        Assert.Equal(2, bullets.Count);
        Assert.All(bullets, b => Assert.Same(GameObject.Find("ShootPoint").transform, b.transform.parent));
        Assert.All(bullets, b => Assert.True(b.GetComponent<Rigidbody2D>().velocity.x < 0));
        // 150 frames of 0.02 seconds make the three seconds after which no bullet may remain.
        Play(150);
        Assert.False(Has("Bullet(Clone)") || SceneManager.loaded != "LevelOne");
    }

    [Fact]
    public void EachBulletTakesALifeAndTheLastKillsTheMonster()
    {
        Load("LevelOne");
        var monster = Get<Monster>("Monster");
        monster.life = 2;
        Play(1, KeyCode.F);
        Play(15);
        Assert.Equal(1, monster.life);
        Assert.True(Has("HitSound(Clone)") && !Has("Bullet(Clone)"));
        Play(1, KeyCode.F);
        Play(15);
        Assert.True(Has("DieSound(Clone)") && !Has("Monster"));
        Assert.Equal(1, Get<GameManager>("GameManager").score);
    }

    [Fact]
    public void TheMonsterChasesJumpsAfterThreeSecondsAndEndsTheGameOnTouch()
    {
        Load("LevelOne");
        var monster = GameObject.Find("Monster");
        Play(1);
        Assert.True(monster.transform.position.x < 5);
        // At -1.6 its 1 by 1 box spans x -2.1 to -1.1, which touches neither the coin's box (-3.5
        // to -2.5) nor the player's (-0.5 to 0.5).
        monster.transform.position = new Vector3(-1.6f, 0, 0);
        // 2.95 is one 0.02 s frame below 2.97 and six frames below 3.07, so the check after one
        // frame sees no jump and the check after five more frames sees one.
        monster.GetComponent<Monster>().time = 2.95f;
        Play(1);
        Assert.True(monster.transform.position.x > -1.6f);
        Assert.Equal(0, monster.GetComponent<Rigidbody2D>().velocity.y);
        Play(5);
        Assert.True(monster.GetComponent<Rigidbody2D>().velocity.y > 0);
        // A fresh load puts the monster back at x 5; within 100 frames its chase reaches the
        // player.
        Load("LevelOne");
        Play(100);
        Assert.Equal("GameOver", SceneManager.loaded);
    }

    [Fact]
    public void TheCoinCountsBulletsAndEndsTheGameOnThePlayersTouch()
    {
        Load("LevelOne");
        Play(1, KeyCode.LeftArrow);
        Play(1, KeyCode.F);
        Play(10);
        Assert.Equal(1, Get<GameManager>("GameManager").score);
        // Walking left reaches the coin at x -3 within 40 frames, and that touch ends the level.
        for (int i = 0; i < 40 && SceneManager.loaded == "LevelOne"; i++) Play(1, KeyCode.LeftArrow);
        Assert.Equal("GameOver", SceneManager.loaded);
    }

    [Fact]
    public void ReachingTheTargetLoadsTheNextScene()
    {
        Load("LevelOne");
        var manager = Get<GameManager>("GameManager");
        // One point short of the target keeps LevelOne loaded; the next point loads gotoS.
        manager.score = manager.target - 1;
        Play(1);
        Assert.Equal("LevelOne", SceneManager.loaded);
        manager.score++;
        Play(1);
        Assert.Equal(manager.gotoS, SceneManager.loaded);
    }

    [Fact]
    public void GameOverWaitsForAnyKey()
    {
        Load("LevelOne");
        Play(99, KeyCode.RightArrow);
        Assert.Equal("GameOver", SceneManager.loaded);
        // F counts as a fresh press here, because the previous call held only RightArrow.
        Play(1, KeyCode.F);
        Assert.Equal("Open", SceneManager.loaded);
    }
}
