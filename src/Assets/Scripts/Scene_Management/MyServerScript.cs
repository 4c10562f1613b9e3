/*
 * A networked lobby manager with no members of its own.
 */
using UnityEngine.Networking;

public class MyServerScript : NetworkLobbyManager {
}
