/*
 * Moves the object back and forth along each enabled local axis, between its start position plus
 * the min offset and its start position plus the max offset, by a fixed step every frame. Start
 * records the starting local position and makes the speeds non-negative. Update then runs a
 * separate two-phase loop per axis, where each change flag says whether that axis is heading to
 * its max or back to its min.
 */
using UnityEngine;

public class FluttuaObject : MonoBehaviour
{

    //fa fluttuare un game object dentro ad un range di spostamento, in base alla velocità immessa

    float startX;
    /// <summary>
    /// xMin and xMax are offsets from the starting local x, not absolute positions; the Y and Z
    /// pairs work the same way.
    /// </summary>
    public float xMin;
    public float valXspeed = 1;
    public float xMax = 1;
    public bool isMovingX;

    //VARIABLES FOR Y MOVEMENT
    float startY;
    public float yMin;
    public float valYspeed = 1;
    public float yMax = 1;
    public bool isMovingY;

    //VARIABLES FOR Z MOVEMENT
    float startZ;
    public float zMin;
    public float valZspeed = 1;
    public float zMax = 1;
    public bool isMovingZ;

    //VARIABLES CONTROLLER
    bool changeX;
    bool changeY;
    bool changeZ;

    // Start is called before the first frame update
    void Start()
    {
        // Captured once, so the range stays anchored to where the object began even after it
        // moves.
        startX = transform.localPosition.x;
        startY = transform.localPosition.y;
        startZ = transform.localPosition.z;

        //check if the valSpeed is negative if is so, we turn it in positive
        if (Mathf.Sign(valXspeed) < 0)
        {
            valXspeed *= -1;
        }
        if (Mathf.Sign(valYspeed) < 0)
        {
            valYspeed *= -1;
        }
        if (Mathf.Sign(valZspeed) < 0)
        {
            valZspeed *= -1;
        }
      
    }

    // Update is called once per frame
    void Update()
    {
        // Each step is valXspeed local units per frame, not scaled by Time.deltaTime, so the
        // visible speed follows the frame rate.
        if (isMovingX) //params to check
        {

            if (!changeX) //if the object doesn't arrive at max limit
            {
                // Example with startX 0, xMin 0, xMax 1 and speed 0.5: frame 1 moves to 0.5; frame
                // 2 moves to 1.0 and sets changeX, then the block below steps back to 0.5 in the
                // same frame; frame 3 reaches 0 and clears changeX.
                if (transform.localPosition.x < startX + xMax) //if the position x reful to the startX Is minus of xMax
                {
                    transform.localPosition = new Vector3(transform.localPosition.x + valXspeed, transform.localPosition.y, transform.localPosition.z); //the object move at right direction
                }
                if (transform.localPosition.x >= (startX + xMax))
                {
                    changeX = true;
                }
            }
            // Not an else, so on the frame the upper bound is reached this block also runs, which
            // is why x never ends a frame at the max.
            if (changeX) //if the object arrive at max limit
            {
                if (transform.localPosition.x > startX + xMin) //if the position x reful to the startX Is major of xMin
                {
                    transform.localPosition = new Vector3(transform.localPosition.x - valXspeed, transform.localPosition.y, transform.localPosition.z); //the object move at left direction
                }
                if (transform.localPosition.x <= (startX + xMin))
                {
                    changeX = false;
                }
            }
        }
        //for y direction
        if (isMovingY) //params to check
        {

            if (!changeY) //if the object doesn't arrive at max limit
            {
                if (transform.localPosition.y < startY + yMax) //if the position y reful to the startY Is minus of yMax
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + valYspeed, transform.localPosition.z); //the object move at up direction
                }
                if (transform.localPosition.y >= (startY + yMax))
                {
                    changeY = true;
                }
            }
            if (changeY) //if the object arrive at max limit
            {
                if (transform.localPosition.y > startY + yMin) //if the position y reful to the startY Is major of yMin
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - valYspeed, transform.localPosition.z); //the object move at down direction
                }
                if (transform.localPosition.y <= (startY + yMin))
                {
                    changeY = false;
                }
            }
        }
        //now Z
        if (isMovingZ) //params to check
        {

            if (!changeZ) //if the object doesn't arrive at max limit
            {
                if (transform.localPosition.z < startZ + zMax) //if the position z reful to the startZ Is minus of zMax
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + valZspeed); //the object move at forward direction
                }
                if (transform.localPosition.z >= (startZ + zMax))
                {
                    changeZ = true;
                }
            }
            if (changeZ) //if the object arrive at max limit
            {
                if (transform.localPosition.z > startZ + zMin) //if the position z reful to the startZ Is major of zMin
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - valZspeed); //the object move at backward direction
                }
                if (transform.localPosition.z <= (startZ + zMin))
                {
                    changeZ = false;
                }
            }
        }
    }
}
