using UnityEngine;

public class TestAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Animator myanim = this.transform.GetComponent<Animator> ();
	}
	
}
