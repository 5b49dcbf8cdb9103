/*
 * Drives one collectible gem. Its light moves along a cosine path and keeps aiming at an optional
 * target. The first Player contact while ggjRuneManager.CANPLAY is true reports the gem to
 * myRuneManager and then disables its sphere collider, so the trigger fires only once. The gem can
 * also put its texture on a UI image and send its mSillabe text to mUiManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GemmaScript : MonoBehaviour {

    public ggjRuneManager myRuneManager;
    public UIManager mUiManager;
    public Texture2D myImg2D;
    public Light myLight;
    public Transform lightTarget;

    public String mSillabe;
    public ParticleSystem myPartSystem;

    [HideInInspector]
    public GameObject myPtSystGO;
    public int value;//just an array index

    private float minTimeInput = 0.3f;// in seconds

    // Use this for initialization
    void Start () {

      if( myPartSystem != null )
      {
        myPtSystGO = myPartSystem.gameObject;
      }

    }
	
	// Update is called once per frame
	void Update () {

        float speed = 0.2f;
        float motion = Mathf.Cos(Time.fixedTime);
        // The velocity follows cos of fixed time, so the light swings back and forth along y and z
        // by about 0.2 units.
        myLight.transform.Translate(new Vector3(0,speed*motion,speed*motion) *Time.deltaTime);

        if (lightTarget != null)
        {
            myLight.transform.LookAt(lightTarget.position);
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && ggjRuneManager.CANPLAY )
        {
            Debug.Log("ENTER " + gameObject.name);
            myRuneManager.checkCollision(this);
            gameObject.GetComponent<SphereCollider>().enabled = false;
        }
     }

 
    public void drawGUI(Image btngem)
    {
        // The sprite reuses btngem's rect and pivot, so myImg2D must be large enough to contain
        // that rect; the pivot is read in pixels and given back relative to the rect.
        Sprite mySprite = Sprite.Create(myImg2D, btngem.sprite.rect, new Vector2(btngem.sprite.pivot.x / btngem.sprite.rect.width, btngem.sprite.pivot.y / btngem.sprite.rect.height));
        btngem.overrideSprite = mySprite;
    }

    public void drawSillabe()
    {
        mUiManager.showSillabe(mSillabe);
    }

}
