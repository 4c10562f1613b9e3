/*
 * A networked player behaviour with no members of its own.
 */
using UnityEngine.Networking;

public class PlayerCharacterController : NetworkBehaviour {
}
