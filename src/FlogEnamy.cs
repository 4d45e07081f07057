/*
 * A behaviour with no methods; tests read only its enabled flag.
 */
using UnityEngine;

public class FlogEnamy : MonoBehaviour {
}
