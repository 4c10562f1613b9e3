/*
 * An offline enemy behaviour with no members of its own.
 */
using UnityEngine;

public class EnemyOffline : MonoBehaviour {
}
