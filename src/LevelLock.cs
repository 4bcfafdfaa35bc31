/*
 * An empty MonoBehaviour with no members; attaching it adds no behaviour of its own.
 */
using UnityEngine;

public class LevelLock : MonoBehaviour {
}
