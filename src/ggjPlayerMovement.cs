/*
 * Drives a Rigidbody2D from input each frame: a horizontal force while a Horizontal button is
 * held, and an upward impulse when Jump is released.
 */
using UnityEngine;

public class ggjPlayerMovement : MonoBehaviour
{

    Rigidbody2D myRigid;
    public float speed = 1.0f;
    public float jumpPower = 10.0f;
    bool facingRight = true;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a Rigidbody2D on the same object.
        myRigid = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        Movement();
    }

    void Movement()
    {
        // GetAxis is smoothed within −1..1, so the force ramps up with it; speed 1 and an axis
        // value of 0.5 give a push of 0.5.
        float moveHorizontal = Input.GetAxis("Horizontal");
        if (Input.GetButton("Horizontal"))
        {
            myRigid.AddForce(Vector2.right * speed * moveHorizontal);
        }

        if (Input.GetButton("Vertical"))
        {
        }
        if (Input.GetButtonUp("Jump"))
        {
            myRigid.AddForce(Vector2.up * jumpPower, ForceMode2D.Impulse);
        }
    }
}
