/*
 * Scatters copies of a prop and can bake them into one mesh, and ExecuteInEditMode lets this run
 * on scene objects outside Play mode. CreateNewObjects spawns numberOfRepeating copies. Each copy
 * is placed, rotated and scaled either at random within min/max ranges or by adding fixed
 * increments to the previous copy, then given a layer, tag and parent. CombineChildrenMeshes
 * merges every child MeshFilter into a new mesh on this object, removes the children through
 * DestroyChildren and can reuse that mesh as a collider.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScenarioBuilderHelperArea : MonoBehaviour
{

    public GameObject targetToInstantiate;
    public bool refreshThisMesh;
    public bool combineChildMeshInOneGO;
    public bool addColliderOnNewMesh;
    MeshRenderer myMeshRenderer;
    MeshFilter myMeshFilter;
    MeshCollider myMeshCollider;
    /// <summary>
    /// Copies from the last CreateNewObjects call, in creation order; chained placement reads the
    /// previous entry, so the entries must be filled in order.
    /// </summary>
    GameObject[] myGObjs;

    public int numberOfRepeating = 10;
    public Vector3 increasingValuePos = new Vector3(1, 1, 1);
    public Vector3 increasingValueRot = new Vector3(0, 10, 0);
    public Vector3 increasingValueScale = new Vector3(0.1f, 0.1f, 0.1f);
    public bool useRandomRangePos = true;
    public Vector3 minValuePos = new Vector3(0, 0, 0);
    public Vector3 maxValuePos = new Vector3(10, 5, 10);

    public bool useRandomRangeRot = true;
    public Vector3 minValueRot = new Vector3(0, 0, 0);
    public Vector3 maxValueRot = new Vector3(360, 360, 360);

    public bool useRandomRangeScale = true;
    public Vector3 minValueScale = new Vector3(0.1f, 0.1f, 0.1f);
    public Vector3 maxValueScale = new Vector3(0.5f, 0.5f, 0.5f);

    public bool setNewObjsAsChildren = true;
    public bool setChildLayer = true;
    public int layerLevel = 8;
    public bool setChildTag = true;
    public string childTag = "Terreno";

    public void CreateNewObjects()
    {
        
        // With no prop set, this object itself is cloned, together with its children and this
        // component.
        if (!targetToInstantiate)
        {
            
            targetToInstantiate = gameObject;
        }
        // A count of zero creates nothing, and a negative count makes this allocation throw.
        myGObjs = new GameObject[numberOfRepeating];

        Vector3 posToUse = Vector3.zero;
        Vector3 rotToUse = Vector3.zero;
        Vector3 scaleToUse = minValueScale;
       

        for (int i = 0; i < myGObjs.Length; i++)
        {
            if (useRandomRangePos)
            {
                // Random offsets are added to this object's world position per axis, so the
                // min/max position ranges are relative to it; Unity's float Random.Range includes
                // both ends.
                posToUse = new Vector3(transform.position.x + Random.Range(minValuePos.x, maxValuePos.x), transform.position.y + Random.Range(minValuePos.y, maxValuePos.y), transform.position.z + Random.Range(minValuePos.z, maxValuePos.z));
            }
            else if (!useRandomRangePos)
            {
                // In chained mode copy 0 sits one increment from this object and each later copy
                // one increment from the previous one; with this object at (0,0,0) and an
                // increment of (1,1,1) the copies land at (1,1,1), (2,2,2), (3,3,3).
                if (i == 0)
                {
                    posToUse = new Vector3(transform.position.x + increasingValuePos.x, transform.position.y + increasingValuePos.y, transform.position.z + increasingValuePos.z);
                    
                }
                if (i != 0)
                {
                    posToUse = new Vector3(myGObjs[i - 1].transform.position.x + increasingValuePos.x, myGObjs[i - 1].transform.position.y + increasingValuePos.y, myGObjs[i - 1].transform.position.z + increasingValuePos.z);
                }
            }

            if (useRandomRangeRot)
            {
                // Random Euler angles in degrees, taken as absolute rotations rather than added to
                // this object's rotation.
                rotToUse = new Vector3(Random.Range(minValueRot.x, maxValueRot.x), Random.Range(minValueRot.y, maxValueRot.y), Random.Range(minValueRot.z, maxValueRot.z));
            }
            else if (!useRandomRangeRot)
            {
                if (i == 0)
                {
                    rotToUse = transform.rotation.eulerAngles + increasingValueRot;
                }
                if (i != 0)
                {
                    // Reading eulerAngles back gives values normalised to 0–360, so chained
                    // rotations wrap around instead of growing.
                    rotToUse = myGObjs[i - 1].transform.rotation.eulerAngles + increasingValueRot;
                }
            }

            if (useRandomRangeScale)
            {
                scaleToUse = new Vector3(Random.Range(minValueScale.x, maxValueScale.x), Random.Range(minValueScale.y, maxValueScale.y), Random.Range(minValueScale.z, maxValueScale.z));
            }
            else if (!useRandomRangeScale)
            {
                if (i == 0)
                {
                   
                    // Chained scale starts from this object's localScale, not from minValueScale.
                    scaleToUse = new Vector3(transform.localScale.x + increasingValueScale.x, transform.localScale.y + increasingValueScale.y, transform.localScale.z + increasingValueScale.z);

                    // A component that sums to exactly zero is replaced by the absolute increment;
                    // for example localScale x 1 with increment x -1 gives 0, which becomes 1.
                    if (scaleToUse.x == 0)
                    {
                        scaleToUse = new Vector3(Mathf.Abs(increasingValueScale.x), scaleToUse.y, scaleToUse.z);
                    }
                    if (scaleToUse.y == 0)
                    {
                        scaleToUse = new Vector3(scaleToUse.x, Mathf.Abs(increasingValueScale.y), scaleToUse.z);
                    }
                    if (scaleToUse.z == 0)
                    {
                        scaleToUse = new Vector3(scaleToUse.x, scaleToUse.y, Mathf.Abs(increasingValueScale.z));
                    }
                }
                if (i != 0)
                {
                    // lossyScale is the previous copy's scale as it was set, before parenting changed
                    // its localScale.
                    scaleToUse = new Vector3(myGObjs[i - 1].transform.lossyScale.x + increasingValueScale.x, myGObjs[i - 1].transform.lossyScale.y + increasingValueScale.y, myGObjs[i - 1].transform.lossyScale.z + increasingValueScale.z);

                    // Same zero rule for later copies, so with increment x -1 every copy after a
                    // scale of 1 goes back to 1 + -1 = 0 and then to 1.
                    if (scaleToUse.x == 0)
                    {
                        scaleToUse = new Vector3(Mathf.Abs(increasingValueScale.x), scaleToUse.y, scaleToUse.z);
                    }
                    if (scaleToUse.y == 0)
                    {
                        scaleToUse = new Vector3(scaleToUse.x, Mathf.Abs(increasingValueScale.y), scaleToUse.z);
                    }
                    if (scaleToUse.z == 0)
                    {
                        scaleToUse = new Vector3(scaleToUse.x, scaleToUse.y, Mathf.Abs(increasingValueScale.z));
                    }
                }
            }
            // The pose is in world space, and the SetParent call below keeps that world pose
            // because worldPositionStays defaults to true.
            GameObject myNewObj = Instantiate(targetToInstantiate, posToUse, Quaternion.Euler(rotToUse));
            myNewObj.transform.localScale = scaleToUse;
            myGObjs[i] = myNewObj;

            if (setChildLayer)
            {
                myGObjs[i].layer = layerLevel;
            }
            if (setChildTag)
            {
                // childTag must exist in the project's tag list or Unity throws on this
                // assignment; DestroyChildren later uses the same tag to pick objects to remove.
                myGObjs[i].tag = childTag;
            }

            if (setNewObjsAsChildren)
            {
                myGObjs[i].transform.SetParent(transform);
            }

        }

        if (combineChildMeshInOneGO)
        {
            CombineChildrenMeshes();
        }
	}

    public void CombineChildrenMeshes()
    {
        // The lookup only runs when both cached references are missing; a component that the
        // object lacks is added so the combine can work.
        if (!myMeshFilter && !myMeshRenderer)
        {
            if (GetComponent <MeshFilter>() && GetComponent<MeshRenderer>())
            {
                myMeshFilter = GetComponent<MeshFilter>();
                myMeshRenderer = GetComponent<MeshRenderer>();
            }
            else
            {
                Debug.LogWarning("it requires mesh filter and mesh renderer on this GO");
                myMeshFilter = GetComponent<MeshFilter>() ? GetComponent<MeshFilter>() : gameObject.AddComponent<MeshFilter>();
                myMeshRenderer = GetComponent<MeshRenderer>() ? GetComponent<MeshRenderer>() : gameObject.AddComponent<MeshRenderer>();
            }
        }
        
        if (refreshThisMesh)
        {
            myMeshFilter.mesh = new Mesh();
        }

        // GetComponentsInChildren includes this object's own MeshFilter, so its current mesh is
        // merged into the result as well.
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combineInstances = new CombineInstance[meshFilters.Length];
        for (int i = 0; i < meshFilters.Length; i++)
        {
            combineInstances[i].mesh = meshFilters[i].sharedMesh;
            // Each mesh's pose relative to this object is baked into the combined vertices, which
            // this object's own transform then draws.
            combineInstances[i].transform = transform.worldToLocalMatrix * meshFilters[i].transform.localToWorldMatrix;
            
        }
        // A new Mesh is created, so the combine writes into its own mesh and not into a mesh
        // shared with other objects.
        myMeshFilter.sharedMesh = new Mesh();
        myMeshFilter.sharedMesh.CombineMeshes(combineInstances);
        
        // The children are removed only after the combine, because the new mesh already holds
        // their geometry.
        DestroyChildren();

        if (addColliderOnNewMesh)
        {
            if (GetComponent<MeshCollider>())
            {
                myMeshCollider = GetComponent<MeshCollider>();
            }
            else if (!GetComponent<MeshCollider>())
            {
                myMeshCollider = gameObject.AddComponent<MeshCollider>();
            }
            // The collider uses the same mesh instance as the renderer, so renaming it here
            // renames the rendered mesh too.
            myMeshCollider.sharedMesh = myMeshFilter.sharedMesh;
            myMeshCollider.sharedMesh.name = gameObject.name;

        }
        gameObject.SetActive(true);
    }

    public void DestroyChildren()
    {
        // The list holds this object's own Transform as well as every descendant.
        Transform[] children = GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; i++)
        {
            // A descendant of an object already destroyed here went with it.
            if (!children[i])
            {
                continue;
            }
            // An object is kept only if it carries this component and its tag differs from
            // childTag; this object's own transform goes through the same test.
            if (children[i].tag == childTag)
            {
                // DestroyImmediate removes the object at once, and it also works outside Play
                // mode, where Destroy is deferred.
                DestroyImmediate(children[i].gameObject);
            }
            else if(!children[i].GetComponent<ScenarioBuilderHelperArea>())
            {
                DestroyImmediate(children[i].gameObject);
            }
        }
    }

}
