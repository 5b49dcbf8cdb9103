/*
 * Tests the scripts that build, draw or animate parts of a scene, each placed with the shared Add
 * helper and advanced with Play. Builder gives the ScenarioBuilderHelperArea tests one prefab with
 * a single triangle and three requested copies. Those tests then switch off randomness so that
 * chained placement, mesh baking and child cleanup can be checked against exact numbers. The
 * children extension reads only the direct children of a transform.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scripts that build, draw or animate parts of a scene.
public class SceneryTests : EngineTest
{
    [Fact]
    public void LettersTurnTransparentFadeInAndDriftBackToWhereTheyStarted()
    {
        // There are three letters at x 0, 1 and 2 on y 1, and those start positions are the
        // targets checked at the end.
        Image[] letters = Enumerable.Range(0, 3).Select(i => Add<Image>("Letterina" + i, i, 1)).ToArray();
        foreach (Image letter in letters) letter.tag = "Letterina";
        // This untagged image shows that only objects tagged "Letterina" are faded.
        Image other = Add<Image>("Titolo");
        Add<GestoreLetterine>();
        Play(1 / 60f);
        Assert.All(letters, l => Assert.Equal(0, l.color.a));
        Assert.Equal(1, other.color.a);
        Play(3);
        // Partway through, at least one letter has left its starting x, which equals its index.
        Assert.Contains(letters, l => l.transform.position.x != System.Array.IndexOf(letters, l));
        Play(3);
        Assert.All(letters, l => Assert.Equal(1, l.color.a, 3));
        Play(30);
        // After 36 seconds in all, each letter is back at (i, 1, 0) to 4 decimal places.
        for (int i = 0; i < letters.Length; i++) Assert.Equal(0, (new Vector3(i, 1, 0) - letters[i].transform.position).magnitude, 4);
    }

    /// <summary>
    /// The area sits at (10, 0) with a three-vertex mesh prefab and asks for three copies.
    /// </summary>
    static ScenarioBuilderHelperArea Builder()
    {
        ScenarioBuilderHelperArea area = Add<ScenarioBuilderHelperArea>("Area", 10, 0);
        area.targetToInstantiate = new GameObject("Sasso");
        area.targetToInstantiate.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(0, 1, 0) }, triangles = new[] { 0, 1, 2 } };
        area.numberOfRepeating = 3;
        return area;
    }

    [Fact]
    public void CreateNewObjectsScattersTaggedChildrenWithinTheRanges()
    {
        ScenarioBuilderHelperArea area = Builder();
        area.CreateNewObjects();
        Transform[] copies = area.transform.children();
        Assert.Equal(3, copies.Length);
        foreach (Transform copy in copies)
        {
            Assert.Equal("Terreno", copy.tag);
            // Each copy is tagged "Terreno" and placed on layer 8, whatever the prefab had.
            Assert.Equal(8, copy.gameObject.layer);
            Assert.InRange(copy.position.x, 10, 20);
            Assert.InRange(copy.position.y, 0, 5);
            Assert.InRange(copy.localScale.x, 0.1f, 0.5f);
            Assert.NotNull(copy.GetComponent<MeshFilter>().mesh);
        }
    }

    [Fact]
    public void ChainedPlacementAddsTheIncrementsToThePreviousCopyAndReplacesZeroScales()
    {
        ScenarioBuilderHelperArea area = Builder();
        // With all random ranges off, each copy is derived from the previous one by fixed steps,
        // so the results can be listed exactly.
        area.useRandomRangePos = area.useRandomRangeRot = area.useRandomRangeScale = false;
        area.setNewObjsAsChildren = false;
        area.increasingValueScale = new Vector3(-1, 1, 0);
        area.CreateNewObjects();
        // The copies are found by tag because they are not parented to the area.
        Transform[] copies = GameObject.FindGameObjectsWithTag("Terreno").Select(g => g.transform).ToArray();
        // Positions step by (1, 1, 1) from the area's (10, 0, 0), giving 11, 12 and 13 in x.
        Assert.Equal(new[] { new Vector3(11, 1, 1), new Vector3(12, 2, 2), new Vector3(13, 3, 3) }, copies.Select(c => c.position));
        // The y rotation grows by 10 degrees per copy, and rounding removes float noise from
        // eulerAngles.
        Assert.Equal(new[] { 10f, 20, 30 }, copies.Select(c => (float)System.Math.Round(c.rotation.eulerAngles.y, 3)));
        // x: 1 - 1 = 0 becomes |-1| = 1, every time; y grows by 1; z stays 1.
        Assert.Equal(new[] { new Vector3(1, 2, 1), new Vector3(1, 3, 1), new Vector3(1, 4, 1) }, copies.Select(c => c.localScale));
    }

    [Fact]
    public void CombineChildrenMeshesBakesTheChildrenIntoOneMeshWithACollider()
    {
        ScenarioBuilderHelperArea area = Builder();
        area.useRandomRangePos = area.useRandomRangeRot = area.useRandomRangeScale = false;
        area.increasingValueScale = area.increasingValueRot = Vector3.zero;
        area.combineChildMeshInOneGO = area.addColliderOnNewMesh = true;
        // The extra child gives each copy an object with no mesh; once the copies are baked and
        // removed, only this original remains.
        new GameObject("Muschio").transform.SetParent(area.targetToInstantiate.transform);
        area.CreateNewObjects();
        Mesh mesh = area.GetComponent<MeshFilter>().sharedMesh;
        Assert.Empty(area.transform.children());
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Muschio");
        // Three copies of three vertices each give 9 vertices, with indices 0 to 8 in order.
        Assert.Equal(9, mesh.vertices.Length);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }, mesh.triangles);
        // The vertices are in the area's own space, as its transform draws them: copy 1 at (12, 2, 2).
        Assert.Equal(new Vector3(2, 1, 1), mesh.vertices[1]);
        // Vertex 6 is copy 2's first corner at (13, 3, 3) minus the area's (10, 0, 0), which gives
        // (3, 3, 3).
        Assert.Equal(new Vector3(3, 3, 3), mesh.vertices[6]);
        // The collider uses the very same mesh instance, which is named after the area.
        Assert.Same(mesh, area.GetComponent<MeshCollider>().sharedMesh);
        Assert.Equal("Area", mesh.name);
        Assert.NotNull(area.GetComponent<MeshRenderer>());
    }

    [Fact]
    public void DestroyChildrenKeepsOnlyHelpersWithAnotherTag()
    {
        ScenarioBuilderHelperArea area = Builder();
        GameObject plain = new GameObject("Albero"), helper = new GameObject("Bosco"), taggedHelper = new GameObject("Prato");
        helper.AddComponent<ScenarioBuilderHelperArea>();
        taggedHelper.AddComponent<ScenarioBuilderHelperArea>().tag = "Terreno";
        foreach (GameObject g in new[] { plain, helper, taggedHelper }) g.transform.SetParent(area.transform);
        area.DestroyChildren();
        // The plain child and the helper tagged "Terreno" are destroyed, while the untagged helper
        // survives.
        Assert.Equal(new[] { helper.transform }, area.transform.children());
        // Unity's bool conversion on the area stays true only while the area itself has not been
        // destroyed.
        Assert.True(area);
    }

    [Fact]
    public void LineRunsThroughItsTargetsOrShrinksToThisObject()
    {
        LineRenderManager line = Add<LineRenderManager>("Raggio", 2, 3);
        line.myLineRenderer = line.gameObject.AddComponent<LineRenderer>();
        Transform a = new GameObject("A").transform, b = new GameObject("B").transform;
        a.position = new Vector3(1, 1, 0);
        b.position = new Vector3(4, 5, 0);
        // One point is set per target, at that target's world position.
        line.DrawLine(new[] { a, b });
        var points = new Vector3[2];
        Assert.Equal(2, line.myLineRenderer.GetPositions(points));
        Assert.Equal(new[] { new Vector3(1, 1, 0), new Vector3(4, 5, 0) }, points);
        line.DrawNullLine();
        line.myLineRenderer.GetPositions(points);
        // DrawNullLine collapses both points onto the manager's own position, (2, 3, 0).
        Assert.Equal(new[] { new Vector3(2, 3, 0), new Vector3(2, 3, 0) }, points);
    }

    [Fact]
    public void ParticleRendererShowsOnlyWhileParticlesLive()
    {
        ParticleSystem particles = Add<ParticleSystem>("Scia");
        // With a one-second lifetime, the particles are still alive 0.5 s after emitting and gone
        // by 1.1 s.
        particles.startLifetime = 1;
        ParticleSystemRenderer renderer = particles.gameObject.AddComponent<ParticleSystemRenderer>();
        particles.gameObject.AddComponent<DisableInactiveParticles>();
        Play(0.1f);
        // With no live particles, the renderer is switched off.
        Assert.False(renderer.enabled);
        particles.Emit(3);
        Play(0.5f);
        Assert.True(renderer.enabled);
        Play(0.6f);
        Assert.False(renderer.enabled);
    }

    [Fact]
    public void GemOrderIsOneThenTwoAndAWrongValueStartsOver()
    {
        GameController controller = Add<GameController>();
        Play(1 / 60f);
        GemmaScript[] gems = Enumerable.Range(0, 4).Select(i => Add<GemmaScript>("Gemma" + i)).ToArray();
        for (int i = 0; i < gems.Length; i++) gems[i].value = i;
        string log = Logged(() =>
        {
            // For the picks 1, 3, 1, 2, 1: value 1 matches first, 3 fails and starts the order
            // over, 1 then 2 complete it, and the last 1 succeeds as a fresh start.
            foreach (int v in new[] { 1, 3, 1, 2, 1 }) controller.onGemSelected(gems[v]);
        });
        // After a whole match the next pick begins a new attempt.
        Assert.Equal(new[] { "Success match", "Failed to match", "Success match", "Success match", "Success match" }, log.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
    }

    [Fact]
    public void IsSameOrSubclassOfTellsAComponentsType()
    {
        Image image = Add<Image>();
        // Image derives from Graphic, but Text is a sibling type and not a base, so it returns
        // false.
        Assert.True(image.IsSameOrSubclassOf<Graphic>());
        Assert.True(image.IsSameOrSubclassOf<Image>());
        Assert.False(image.IsSameOrSubclassOf<Text>());
    }
}

static class TransformChildren
{
    /// <summary>
    /// GetComponentsInChildren also returns t itself and deeper descendants, and by default only
    /// active ones, so the parent filter leaves just the direct children in hierarchy order.
    /// </summary>
    public static Transform[] children(this Transform t) => t.GetComponentsInChildren<Transform>().Where(c => c.parent == t).ToArray();
}
