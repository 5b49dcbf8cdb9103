/*
 * Exposes a bool flag, a transform and a light as inspector fields; no behavior.
 */
using UnityEngine;

public class RunaScriptPlayer : MonoBehaviour {

	public bool presa = false;
	public Transform segnaDitoTr;
	public Light ditoLuce;

}
