/*
 * Spins the object about its own z axis at myRotationZSpeed degrees per second while isRotateZ is
 * on; ggjRuneButton switches it and sets the speed.
 */
using UnityEngine;

public class TestSpinObject : MonoBehaviour {

    public bool isRotateZ;
    public float myRotationZSpeed;

    void Update()
    {
        if (isRotateZ)
        {
            transform.localRotation *= Quaternion.Euler(0, 0, myRotationZSpeed * Time.deltaTime);
        }
    }

}
