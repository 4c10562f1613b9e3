/*
 * A networked enemy behaviour with no members of its own.
 */
using UnityEngine.Networking;

public class Enemy : NetworkBehaviour {
}
