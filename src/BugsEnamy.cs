/*
 * An empty MonoBehaviour: an object carrying it gets no engine callbacks.
 */
using UnityEngine;

public class BugsEnamy : MonoBehaviour {
}
