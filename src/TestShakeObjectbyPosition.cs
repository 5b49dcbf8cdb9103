/*
 * Jumps this object, or a list of transforms, to random positions within per-axis ranges at fixed
 * intervals. Awake replaces any interval left at zero with a default. FixedUpdate either runs one
 * timer per axis for this object or, in array mode, a single shared timer that calls
 * ShakeTransformArray for every listed transform.
 */
using UnityEngine;

public class TestShakeObjectbyPosition : MonoBehaviour {

    public bool useLocalPosReference;
    public bool onlyX;
    public float minPosX;
    public float shakeRateX;
    /// <summary>
    /// Next Time.time after which an x jump may happen; it starts at zero, so the first jump comes
    /// almost at once.
    /// </summary>
    float nextShakeX;
    public float maxPosX = 1;
    public bool onlyY;
    public float minPosY;
    public float shakeRateY;
    float nextShakeY;
    public float maxPosY = 1;

    public bool onlyZ;
    public float minPosZ;
    public float shakeRateZ;
    float nextShakeZ;
    public float maxPosZ = 1;

    public float shakeRate = 1;
    float nextShake;

    public bool useArray;
    public Transform[] myTargetsToShake;

    void Awake()
    {
        // shakeRate is fixed first so that axis rates left at zero inherit a non-zero value; with
        // every rate at 0, shakeRate and shakeRateX, Y and Z all become 0.1.
        if (shakeRate == 0)
        {
            shakeRate = 0.1f;
        }
        if(shakeRateX == 0)
        {
            shakeRateX = shakeRate;

        }
        if (shakeRateY == 0)
        {
            shakeRateY = shakeRate;
            
        }
        if (shakeRateZ == 0)
        {
            shakeRateZ = shakeRate;
            
        }
    }

    void FixedUpdate()
    {
        if (!useArray)
        {
            if (useLocalPosReference)
            {
                // Each axis waits on its own timer, so with shakeRateX 0.5 and shakeRateY 2 there
                // are four x jumps for every y jump.
                if (onlyX && Time.time > nextShakeX)
                {
                    // The new coordinate is an absolute value drawn from the min/max range, not an
                    // offset from the starting position.
                    transform.localPosition = new Vector3(Random.Range(minPosX, maxPosX), transform.localPosition.y, transform.localPosition.z);

                    nextShakeX = Time.time + shakeRateX;
                }
                if (onlyY && Time.time > nextShakeY)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, Random.Range(minPosY, maxPosY), transform.localPosition.z);

                    nextShakeY = Time.time + shakeRateY;
                }
                if (onlyZ && Time.time > nextShakeZ)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Random.Range(minPosZ, maxPosZ));

                    nextShakeZ = Time.time + shakeRateZ;
                }
            }
            else if (!useLocalPosReference)
            {
                // Same per-axis timers, but the values are written to the world position instead
                // of the local one.
                if (onlyX && Time.time > nextShakeX)
                {
                    transform.position = new Vector3(Random.Range(minPosX, maxPosX), transform.position.y, transform.position.z);

                    nextShakeX = Time.time + shakeRateX;
                }
                if (onlyY && Time.time > nextShakeY)
                {
                    transform.position = new Vector3(transform.position.x, Random.Range(minPosY, maxPosY), transform.position.z);

                    nextShakeY = Time.time + shakeRateY;
                }
                if (onlyZ && Time.time > nextShakeZ)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, Random.Range(minPosZ, maxPosZ));

                    nextShakeZ = Time.time + shakeRateZ;
                }
            }
        }

        if (useArray)
        {
            // myTargetsToShake must be assigned when useArray is on, since its Length is read
            // here; an empty array means nothing is shaken.
            if (myTargetsToShake.Length >= 1)
            {
                if (Time.time > nextShake)
                {
                    ShakeTransformArray();
                    // Array mode uses only shakeRate and nextShake; the per-axis rates apply only
                    // when this object shakes itself.
                    nextShake = Time.time + shakeRate;
                }
            }
        }
    }

    void ShakeTransformArray()
    {
        if (useLocalPosReference)
        {
            for (int i = 0; i < myTargetsToShake.Length; i++)
            {
                // Starting from the current local position keeps the value of any axis that is not
                // selected.
                Vector3 myNewPosition = myTargetsToShake[i].localPosition;
                if (onlyX)
                {
                    myNewPosition = new Vector3(Random.Range(minPosX, maxPosX), myNewPosition.y, myNewPosition.z);
                }
                if (onlyY)
                {
                    myNewPosition = new Vector3(myNewPosition.x, Random.Range(minPosY, maxPosY), myNewPosition.z);

                }
                if (onlyZ)
                {
                    myNewPosition = new Vector3(myNewPosition.x, myNewPosition.y, Random.Range(minPosZ, maxPosZ));
                }
                myTargetsToShake[i].localPosition = myNewPosition;
            }
        }
        else if (!useLocalPosReference)
        {
            // The same, on the world position.
            for (int i = 0; i < myTargetsToShake.Length; i++)
            {
                Vector3 myNewPosition = myTargetsToShake[i].position;
                if (onlyX)
                {
                    myNewPosition = new Vector3(Random.Range(minPosX, maxPosX), myNewPosition.y, myNewPosition.z);
                }
                if (onlyY)
                {
                    myNewPosition = new Vector3(myNewPosition.x, Random.Range(minPosY, maxPosY), myNewPosition.z);
                }
                if (onlyZ)
                {
                    myNewPosition = new Vector3(myNewPosition.x, myNewPosition.y, Random.Range(minPosZ, maxPosZ));
                }
                myTargetsToShake[i].position = myNewPosition;
            }
        }
    }

}
