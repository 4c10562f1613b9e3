// Does the engine's part for one level: "Mission 3" offline, or with `online` "Mission 2" hosted on this machine.
using UnityEngine;
using UnityEngine.SceneManagement;

bool online = args.Length > 0 && args[0] == "online";
string level = online ? "Mission 2" : "Mission 3";
SceneManager.LoadScene(level);
// Applies the load now; it clears every object and zeroes the clock, so the scene's objects are
// built after it.
Engine.Frame(0);

var enemies = new GameObject[8];
for (int i = 0; i < enemies.Length; i++)
{
    enemies[i] = new GameObject();
    if (online) enemies[i].AddComponent<Enemy>(); else enemies[i].AddComponent<EnemyOffline>();
}
var player = new GameObject();
var collider = player.AddComponent<Collider>();
if (online) player.AddComponent<PlayerCharacterController>(); else player.AddComponent<PlayerCharacterControllerOffline>();
new GameObject().AddComponent<FadeGUI>();
var exit = new GameObject();
if (online)
{
    new GameObject().AddComponent<MyServerScript>().playScene = level;
    var endLevel = exit.AddComponent<EndLevel>();
    endLevel.skin = new GUISkin();
    endLevel.nextLevel = "Mission 3";
}
else
{
    var endLevel = exit.AddComponent<EndLevelOffline>();
    endLevel.skin = new GUISkin();
    endLevel.nextLevel = 4;
}

// The engine calls no event methods itself, so Start, AddDeath, the trigger and OnGUI are all sent
// by hand.
exit.SendMessage("Start");
Engine.Frame(95);
for (int i = 0; i < 5; i++)
{
    // Destroys five of the eight enemies.
    Object.Destroy(enemies[i]);
}
exit.SendMessage("AddDeath");
exit.SendMessage("OnTriggerEnter", collider);
exit.SendMessage("OnGUI");

// Half-second frames run the fade and the delayed load until another scene becomes active.
while (SceneManager.GetActiveScene().name == level)
{
    Engine.Frame(0.5f);
}
System.Console.WriteLine("Next scene: " + SceneManager.GetActiveScene().name);
if (!online)
{
    // Prints the unlock flags, saved as one character each.
    System.Console.WriteLine("LevelsComplete: " + PlayerPrefs.GetString("LevelsComplete"));
}
