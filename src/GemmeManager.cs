/*
 * Exposes an inspector-set array of gem transforms and has no behaviour.
 */
using UnityEngine;

public class GemmeManager : MonoBehaviour {

    public Transform[] gemme;

	// Use this for initialization
	void Start () {
	
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
