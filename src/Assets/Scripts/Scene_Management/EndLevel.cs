/*
 * Marks a networked level as beaten when a player character enters this object's trigger, shows a
 * results screen with time, kills, deaths and a letter grade, then moves the session on. The
 * trigger sends a command, so the server sets the synced stats that every client's OnGUI draws.
 * The server also starts LoadNextLevel once, which either advances the lobby's scenes to nextLevel
 * or, on "Mission 5", shuts networking down and returns to the main menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class EndLevel : NetworkBehaviour {

    [SyncVar]
    public bool beatenLevel;
    [SyncVar]
    public float time;
    [SyncVar]
    public int kills;
    [SyncVar]
    public int deaths;
    [SyncVar]
    public int numberOfEnemies;
    [SyncVar]
    public int players;
    public string nextLevel;
    public GUISkin skin;
    Color startCol;
    /// <summary>
    /// Set by CmdSetWin so that later trigger entries do not start LoadNextLevel again.
    /// </summary>
    bool loading;

    void Start()
    {
        // Enemy count at level start; kills are later derived as this minus the enemies still
        // present.
        numberOfEnemies = FindObjectsOfType<Enemy>().Length;
        players = FindObjectsOfType<PlayerCharacterController>().Length;
        startCol = GUI.color;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PlayerCharacterController>())
        {
            CmdSetWin();
        }
    }

    [Command]
    void CmdSetWin()
    {
        beatenLevel = true;
        // For example, 20 enemies at start and 6 left gives 14 kills.
        kills = numberOfEnemies - FindObjectsOfType<Enemy>().Length;
        time = Time.timeSinceLevelLoad;

        if (!loading)
        {
            loading = true;
            StartCoroutine(LoadNextLevel());
        }
    }

    public void AddDeath()
    {
        CmdAddDeath();
    }

    [Command]
    public void CmdAddDeath()
    {
        deaths = deaths + 1;
    }

    void OnGUI()
    {
        GUI.skin = skin;

        if (beatenLevel)
        {
            skin.label.fontSize = Screen.height / 15;
            GUI.color = startCol;
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
            GUI.Box(new Rect(Screen.width / 6, Screen.height / 10, Screen.width / 1.5f, (Screen.width / 1.5f) / 8.274f), string.Empty, "Title");
            skin.label.fontSize = Screen.height / 15;
            // Stat rows are a quarter of the screen wide and width/4/4.737 tall, each 1.2 heights
            // below the last, with the value label 1.2 widths to the right; at 1920 wide that is
            // 480 by about 101 px, with rows about 122 px apart.
            GUI.Box(new Rect(Screen.width / 3.5f, Screen.height / 3, Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty, "Time");
            GUI.Label(new Rect(Screen.width / 3.5f + (Screen.width / 4) * 1.2f, Screen.height / 3, Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty + time);
            GUI.Box(new Rect(Screen.width / 3.5f, (Screen.height / 3) + (Screen.width / 4 / 4.737f * 1.2f), Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty, "Kills");
            GUI.Label(new Rect(Screen.width / 3.5f + (Screen.width / 4) * 1.2f, (Screen.height / 3) + (Screen.width / 4 / 4.737f * 1.2f), Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty + kills);
            GUI.Box(new Rect(Screen.width / 3.5f, (Screen.height / 3) + (Screen.width / 4 / 4.737f * 1.2f) * 2, Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty, "Deaths");
            GUI.Label(new Rect(Screen.width / 3.5f + (Screen.width / 4) * 1.2f, (Screen.height / 3) + (Screen.width / 4 / 4.737f * 1.2f) * 2, Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty + deaths);

            // Each later check that holds overwrites the grade, so the last true one wins, and the
            // step between grades grows with the player count. With 20 enemies and 2 players the
            // step is 4: 10 kills and 1 death (net 9) pass the C (<16) and D (<12) tests but not E
            // (<8), giving D.
            string grade = "A";
            int enemyGradeTotal = 2 + players;

            if (kills - deaths < 2)
            {
                grade = "B";
            }
            if (kills - deaths < numberOfEnemies - enemyGradeTotal * 1)
            {
                grade = "C";
            }
            if (kills - deaths < numberOfEnemies - enemyGradeTotal * 2)
            {
                grade = "D";
            }
            if (kills - deaths < numberOfEnemies - enemyGradeTotal * 3)
            {
                grade = "E";
            }
            if (kills - deaths < numberOfEnemies - enemyGradeTotal * 4)
            {
                grade = "F";
            }
            GUI.Box(new Rect(Screen.width / 3.75f, Screen.height / 1.4f, Screen.width / 4, (Screen.width / 4) / 3.094f), string.Empty, "Grade");
            skin.label.fontSize = Screen.height / 6;
            GUI.color = Color.red;
            GUI.Label(new Rect(Screen.width / 3.75f + (Screen.width / 4) * 1.2f, Screen.height / 1.4f, Screen.width / 4, (Screen.width / 4) / 3.094f), grade);

        }
    }
    
    IEnumerator LoadNextLevel()
    {
        yield return new WaitForSeconds(3);
        StartCoroutine(Fade.FadeScreen(1, 1));
        yield return new WaitForSeconds(1);
        if (SceneManager.GetActiveScene().name != "Mission 5")
        {
            // The current play scene becomes the lobby scene and nextLevel becomes the play scene
            // before the lobby manager changes to its play scene.
            FindObjectOfType<MyServerScript>().lobbyScene = FindObjectOfType<MyServerScript>().playScene;
            FindObjectOfType<MyServerScript>().playScene = nextLevel;
            FindObjectOfType<NetworkLobbyManager>().ServerChangeScene(FindObjectOfType<NetworkLobbyManager>().playScene);
        }
        else
        {
            // The final mission goes to the main menu instead; networking is shut down before
            // FadeGUI loads the menu.
            FindObjectOfType<MyServerScript>().lobbyScene = "Main Menu";
            NetworkManager.Shutdown();
            DestroyImmediate(FindObjectOfType<MyServerScript>());
            Destroy(FindObjectOfType<MyServerScript>());
            FindObjectOfType<FadeGUI>().StartLoading("Main Menu");
        }
    }
}
