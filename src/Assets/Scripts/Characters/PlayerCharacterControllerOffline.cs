/*
 * An offline player behaviour with no members of its own.
 */
using UnityEngine;

public class PlayerCharacterControllerOffline : MonoBehaviour {
}
