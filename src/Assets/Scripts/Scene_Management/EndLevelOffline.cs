/*
 * Offline counterpart of the networked level end: when a local player character enters the
 * trigger, it records kills and time, shows the same results screen and grade, and loads the next
 * mission through FadeGUI. It removes itself at start when a MyServerScript is present, so a
 * networked session does not run both level ends.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class EndLevelOffline : MonoBehaviour {

    public bool beatenLevel;
    public float time;
    public int kills;
    public int deaths;
    public int numberOfEnemies;
    public int nextLevel;
    public GUISkin skin;
    Color startCol;

    void Start()
    {
        // Starting enemy count; kills are this minus the EnemyOffline objects still present when
        // the player reaches the trigger.
        numberOfEnemies = FindObjectsOfType<EnemyOffline>().Length;
        startCol = GUI.color;
        if (FindObjectOfType<MyServerScript>())
        {          
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PlayerCharacterControllerOffline>())
        {
            CmdSetWin();
        }
    }


    void CmdSetWin()
    {
        // Only the first entry unlocks and loads the next mission; kills and time below are still
        // recomputed on every entry.
        if (!beatenLevel)
        {
            beatenLevel = true;
            LoadNextLevel();
        }  
        kills = numberOfEnemies - FindObjectsOfType<EnemyOffline>().Length;
        time = Time.timeSinceLevelLoad;
    }

    public void AddDeath()
    {
        CmdAddDeath();
    }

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
            GUI.Box(new Rect(Screen.width / 3.5f, Screen.height / 3, Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty, "Time");
            GUI.Label(new Rect(Screen.width / 3.5f + (Screen.width / 4) * 1.2f, Screen.height / 3, Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty + time);
            GUI.Box(new Rect(Screen.width / 3.5f, (Screen.height / 3) + (Screen.width / 4 / 4.737f * 1.2f), Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty, "Kills");
            GUI.Label(new Rect(Screen.width / 3.5f + (Screen.width / 4) * 1.2f, (Screen.height / 3) + (Screen.width / 4 / 4.737f * 1.2f), Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty + kills);
            GUI.Box(new Rect(Screen.width / 3.5f, (Screen.height / 3) + (Screen.width / 4 / 4.737f * 1.2f) * 2, Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty, "Deaths");
            GUI.Label(new Rect(Screen.width / 3.5f + (Screen.width / 4) * 1.2f, (Screen.height / 3) + (Screen.width / 4 / 4.737f * 1.2f) * 2, Screen.width / 4, Screen.width / 4 / 4.737f), string.Empty + deaths);

            string grade = "A";
            // A fixed step of 3, the same step the networked grade uses with one player (2 + 1).
            // With 12 enemies, 8 kills and 2 deaths, net 6 is not below 2, is below 9 (C), and is
            // not below 6, so the grade is C.
            int enemyGradeTotal = 3;        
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

    void LoadNextLevel()
    {
        // nextLevel is a mission number and must index MainMenu.missionsUnlocked. A value of 10
        // goes to the main menu. Any other value unlocks that mission, saves the whole array under
        // "LevelsComplete" and loads the scene named "Mission " plus the number, so 3 loads
        // "Mission 3".
        if (nextLevel != 10)
        {
            MainMenu.missionsUnlocked[nextLevel] = true;
            PlayerPrefsX.SetBoolArray("LevelsComplete", MainMenu.missionsUnlocked);
            FindObjectOfType<FadeGUI>().StartLoading("Mission " + nextLevel);
        }
        else
        {
            FindObjectOfType<FadeGUI>().StartLoading("Main Menu");
        }
    }
}
