/*
 * A clickable rune that, when pressed, sets fields on its assigned TestSpinObject, turning
 * isRotateZ on with a new myRotationZSpeed or turning it off.
 */
using UnityEngine;

public class ggjRuneButton : MonoBehaviour
{

    public enum RuneType { pi_greco, lambda, sphingia, Sio, potere, fuoco};
    public RuneType thisRune;

    public bool influencePentRotation;
    public TestSpinObject targetSpinObject;
    public float newRotSpeed;
    public bool stopTargetSpinObject;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// OnMouseDown needs a collider on this object; with both flags on, the stop step runs last, so
    /// isRotateZ ends false even though the new speed was written.
    /// </summary>
    void OnMouseDown()
    {
        if (influencePentRotation)
        {
            targetSpinObject.isRotateZ = true;
            targetSpinObject.myRotationZSpeed = newRotSpeed;
        }
        if (stopTargetSpinObject)
        {
            targetSpinObject.isRotateZ = false;
        }
    }
}
