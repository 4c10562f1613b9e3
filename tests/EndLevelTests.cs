using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the stand-in engine's state is global, so the tests run one at a time.
public class EndLevelTests {

    /// <summary>
    /// The collider on the player's object that Win passes to OnTriggerEnter; a test may replace it
    /// with one on a bare object.
    /// </summary>
    Collider player;
    GameObject[] enemies;

    static T Spawn<T>() where T : Component, new()
    {
        return new GameObject().AddComponent<T>();
    }

    void Scene<TEnemy, TPlayer>(string level, int count) where TEnemy : Component, new() where TPlayer : Component, new()
    {
        // Frame(0) applies the load at once, clearing every object and zeroing the clock, so
        // everything is spawned after it.
        SceneManager.LoadScene(level);
        Engine.Frame(0);
        Fade.alpha = 0;
        enemies = new GameObject[count];
        for (int i = 0; i < count; i++) enemies[i] = Spawn<TEnemy>().gameObject;
        player = Spawn<TPlayer>().gameObject.AddComponent<Collider>();
        Spawn<FadeGUI>();
    }

    EndLevelOffline Offline(int nextLevel, int count = 4)
    {
        Scene<EnemyOffline, PlayerCharacterControllerOffline>("Mission 3", count);
        // A fresh array keeps earlier tests' unlocks out.
        MainMenu.missionsUnlocked = new bool[10];
        var exit = Spawn<EndLevelOffline>();
        exit.skin = new GUISkin();
        exit.nextLevel = nextLevel;
        exit.gameObject.SendMessage("Start");
        return exit;
    }

    EndLevel Online(string level, int players = 1)
    {
        Scene<Enemy, PlayerCharacterController>(level, 10);
        for (int i = 1; i < players; i++) Spawn<PlayerCharacterController>();
        // A previous test's Shutdown leaves this false.
        NetworkManager.isNetworkActive = true;
        Spawn<MyServerScript>().playScene = level;
        var exit = Spawn<EndLevel>();
        exit.skin = new GUISkin();
        exit.nextLevel = "Mission 3";
        exit.gameObject.SendMessage("Start");
        return exit;
    }

    void Win(Component exit, int kills)
    {
        // Destroys the first enemies, then touches the exit with the player's collider.
        for (int i = 0; i < kills; i++) Object.Destroy(enemies[i]);
        exit.gameObject.SendMessage("OnTriggerEnter", player);
    }

    static string Draw(Component exit)
    {
        var screen = new System.IO.StringWriter();
        System.Console.SetOut(screen);
        exit.gameObject.SendMessage("OnGUI");
        return screen.ToString();
    }

    static string Active()
    {
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void OfflineExitRecordsUnlocksSavesAndLoadsNextMission()
    {
        var exit = Offline(4);
        Engine.Frame(20);
        Win(exit, 1);
        Assert.Equal(1, exit.kills);
        Assert.Equal(20, exit.time);
        // Next level 4 sets flag 4 of ten.
        Assert.Equal("0000100000", PlayerPrefs.GetString("LevelsComplete"));
        // A single one-second frame after the win at 20 s is enough for the fade to reach 1 and
        // for the next mission to load.
        Engine.Frame(1);
        Assert.Equal(1, Fade.alpha);
        Assert.Equal("Mission 4", Active());
    }

    [Fact]
    public void OfflineResultsScreenShowsDeathsAndGrade()
    {
        var exit = Offline(4);
        // One death plus two of four enemies killed is expected to grade B.
        exit.AddDeath();
        Win(exit, 2);
        Assert.EndsWith("Deaths: \nlabel: 1\nGrade: \nlabel: B\n", Draw(exit));
    }

    [Fact]
    public void OfflineExitRemovesItselfInNetworkedGame()
    {
        Scene<EnemyOffline, PlayerCharacterControllerOffline>("Mission 3", 0);
        Spawn<MyServerScript>();
        var exit = Spawn<EndLevelOffline>();
        exit.gameObject.SendMessage("Start");
        Assert.False(exit);
    }

    [Fact]
    public void OnlineExitMovesLobbyToNextLevel()
    {
        var exit = Online("Mission 2");
        var server = Object.FindObjectOfType<MyServerScript>();
        Engine.Frame(30);
        Win(exit, 1);
        Assert.Equal(1, exit.kills);
        Assert.Equal(30, exit.time);
        Engine.Frame(2);
        Engine.Frame(1);
        // Three seconds after the win the level is still active; one more frame brings the next
        // mission.
        Assert.Equal("Mission 2", Active());
        Engine.Frame(1);
        Assert.Equal(1, Fade.alpha);
        // The server was found before the switch cleared every object, so its fields can still be
        // read.
        Assert.Equal("Mission 2", server.lobbyScene);
        Assert.Equal("Mission 3", Active());
    }

    [Fact]
    public void OnlineResultsScreenCountsPlayersInGrade()
    {
        // 6 of 10 killed is a C for one player, an A for two.
        var exit = Online("Mission 2", 2);
        Win(exit, 6);
        Assert.EndsWith("Grade: \nlabel: A\n", Draw(exit));
    }

    [Fact]
    public void LastOfflineMissionGoesToMainMenuAndUnlocksNothing()
    {
        Win(Offline(10), 0);
        Engine.Frame(1);
        Assert.DoesNotContain(true, MainMenu.missionsUnlocked);
        Assert.Equal("Main Menu", Active());
    }

    [Fact]
    public void OnlineMission5ShutsDownAndLoadsMainMenu()
    {
        Win(Online("Mission 5"), 0);
        var server = Object.FindObjectOfType<MyServerScript>();
        Engine.Frame(3);
        Engine.Frame(1);
        Assert.False(NetworkManager.isNetworkActive);
        // The server is gone by 4 s, yet the held reference still shows the lobby scene it was set
        // to.
        Assert.False(server);
        Assert.Equal("Main Menu", server.lobbyScene);
        Engine.Frame(1);
        Assert.Equal("Main Menu", Active());
    }

    [Fact]
    public void ColliderWithoutPlayerEndsNothing()
    {
        var offline = Offline(4);
        // A collider on an object with no player controller must not end the level.
        player = Spawn<Collider>();
        Win(offline, 0);
        var online = Online("Mission 2");
        player = Spawn<Collider>();
        Win(online, 0);
        Assert.False(offline.beatenLevel || online.beatenLevel);
    }

    [Theory]
    [InlineData(3, 2, 0, "A")]
    [InlineData(3, 1, 0, "B")]
    [InlineData(20, 17, 0, "A")]
    [InlineData(20, 17, 1, "C")]
    [InlineData(20, 13, 0, "D")]
    [InlineData(20, 10, 0, "E")]
    [InlineData(20, 7, 0, "F")]
    public void GradeFollowsKillsLessDeathsAgainstEnemies(int count, int kills, int deaths, string grade)
    {
        var exit = Offline(4, count);
        // Sets the results directly, skipping the trigger, so that only the grading drawn by OnGUI
        // is tested.
        exit.beatenLevel = true;
        exit.kills = kills;
        exit.deaths = deaths;
        Assert.EndsWith("Grade: \nlabel: " + grade + "\n", Draw(exit));
    }
}
