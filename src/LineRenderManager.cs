/*
 * Feeds world positions into the attached LineRenderer: DrawLine copies each target transform's
 * current position in order, and DrawNullLine collapses a two-point line onto this object.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class LineRenderManager : MonoBehaviour
{
    public LineRenderer myLineRenderer;
    public Transform[] lineTargets = new Transform[2];

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DrawLine(Transform[] targets)
    {
        Vector3[] positions = new Vector3[targets.Length];
        for (int i = 0; i < targets.Length; i++)
        {
            positions[i] = targets[i].position;
        }

        myLineRenderer.SetPositions(positions);
    }

    public void DrawNullLine()
    {
        // With both ends at the same point, the line has zero length and shows nothing.
        Vector3[] positions = new Vector3[] { this.transform.position, this.transform.position };

        myLineRenderer.SetPositions(positions);
    }

}
