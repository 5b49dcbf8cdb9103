/*
 * Reads mouse swipes made over the object. A press enlarges the child collider and records the
 * screen position; a release shrinks it and classifies the normalized press-to-release vector.
 * Each left or right swipe uses up one boxLife. Once boxLife reaches zero, pressing or holding the
 * button moves the object to the pointer. Input is read only in frames where the pointer is over
 * the object.
 */
using UnityEngine;

namespace zalnonex.Selrelia
{
    public class zalnonexSwipeDragTest : MonoBehaviour
    {
        private Vector2 firstPressPos;
        private Vector2 secondPressPos;
        private Vector2 currentSwipe;

        public int interagibleBoxMaxSize = 13;

        public BoxCollider2D myColInteragible;

        public int boxLife = 2;

        void Start()
        {
            // Overrides any inspector assignment; GetComponentInChildren also checks this object
            // itself.
            myColInteragible = this.GetComponentInChildren<BoxCollider2D>();
        }

        void OnMouseOver()
        {
            if (Input.GetMouseButtonDown(0))
            {
                myColInteragible.size = new Vector2(interagibleBoxMaxSize, interagibleBoxMaxSize);
                firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                if (boxLife == 0)
                {
                    // Converts the screen point to world space and keeps the current depth.
                    this.transform.localPosition = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, this.transform.localPosition.z);
                }

            }

            if (Input.GetMouseButton(0))
            {
                if (boxLife == 0)
                {
                    this.transform.localPosition = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, this.transform.localPosition.z);
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                myColInteragible.size = new Vector2(1, 1);
                secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                // Works on the screen-pixel difference. After normalizing, a drag from (100,100)
                // to (40,110) becomes about (-0.99, 0.16) and counts as a left swipe. An exact
                // diagonal such as (0.71, 0.71) matches no direction. A zero-length tap normalizes
                // to zero and also matches none.
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                //normalize the 2d vector
                currentSwipe.Normalize();

                //swipe upwards
                if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                {

                }
                //swipe down
                if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                {

                }
                //swipe left
                if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    // Floored at zero, so with the default of 2 a third horizontal swipe changes
                    // nothing.
                    if (boxLife > 0)
                    {
                        boxLife--;
                    }
                    Debug.Log("left swipe");



                }
                //swipe right
                if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    if (boxLife > 0)
                    {
                        boxLife--;
                    }
                    Debug.Log("right swipe");
                }
            }
        }

        void Dragging()
        {

            myColInteragible.size = new Vector2(1, 1);
            this.transform.localPosition = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, this.transform.localPosition.z);
            Debug.Log("funge?" + this.transform.localPosition);
        }


    }
}
