// Stand-in for Unity's networking (UNET), part of the engine stand-in in UnityEngine.cs.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine.Networking;

public class SyncVarAttribute : Attribute { }

// This machine is host and server at once, so a command runs in place.
public class CommandAttribute : Attribute { }

public class NetworkBehaviour : MonoBehaviour { }

public class NetworkManager : MonoBehaviour
{
    public static bool isNetworkActive = true;

    public static void Shutdown() { isNetworkActive = false; }

    /// <summary>
    /// Unlike UNET, clients aren't told.
    /// </summary>
    public void ServerChangeScene(string newSceneName) { SceneManager.LoadScene(newSceneName); }
}

public class NetworkLobbyManager : NetworkManager
{
    public string lobbyScene, playScene;
}
