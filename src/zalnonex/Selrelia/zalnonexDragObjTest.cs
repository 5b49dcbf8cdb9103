/*
 * Makes an object draggable with the mouse and raises a finger light while the button is pressed.
 * A large collider makes the object easy to grab; it shrinks once dragging starts and grows back
 * when the pointer leaves. Whenever ggjRuneManager.CANPLAY is false, the object is held at the
 * world origin.
 */
using UnityEngine;
using DG.Tweening;
namespace zalnonex.Selrelia
{
    public class zalnonexDragObjTest : MonoBehaviour
    {


        public BoxCollider2D myCol;
        int shrinkCount = 0;
        public Vector2 initialSizeCol = new Vector2(20, 20);
        public Vector2 standardSizeCol = Vector2.one;

        public Light mFingerLight;
        const float MAX_LIGHT_VALUE = 4.0f;

        void Start()
        {
            myCol.size = initialSizeCol;
            mFingerLight.intensity = 0.0f;

        }

        void OnMouseDown()
        {
            // Stopping the running light tween keeps the press and release fades from fighting
            // each other.
            mFingerLight.DOKill();
            mFingerLight.DOIntensity(MAX_LIGHT_VALUE, 2f).SetEase(Ease.OutCubic);
        }

        void OnMouseUp()
        {
            mFingerLight.DOKill();
            mFingerLight.DOIntensity(0f, 0.33f).SetEase(Ease.InSine);
        }




        void OnMouseOver()
        {
            if (ggjRuneManager.CANPLAY && Input.GetMouseButton(0))
            {
                Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Keeps the object's own depth, so only x and y follow the pointer.
                mousePosition.z = this.transform.localPosition.z;
                this.transform.localPosition = mousePosition;
                // Shrinks the collider once per hover; OnMouseExit resets both the counter and the
                // size.
                if (shrinkCount == 0)
                {
                    myCol.size = standardSizeCol;
                    shrinkCount++;
                }
            }
        }

        void OnMouseExit()
        {
            shrinkCount = 0;
            myCol.size = initialSizeCol;
        }

        void Update()
        {
            if (!ggjRuneManager.CANPLAY)
            {
                this.transform.position = new Vector3(0, 0, 0);
            }
        }
    }
}
