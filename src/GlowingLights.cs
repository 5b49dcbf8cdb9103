/*
 * Declares the GlowingLights component, whose Start and Update methods are empty.
 */
using UnityEngine;

public class GlowingLights : MonoBehaviour {


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

	}
}
