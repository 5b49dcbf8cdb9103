/*
 * Plays the game through its registered scene builders, with mouse input standing in for the
 * finger, and checks scene changes, lives, the time bar, UI colours and syllable texts frame by
 * frame. Each test first loads a scene through Load, which registers the builders and plays one
 * frame. Play turns seconds into whole 60 Hz frames, so the timings asserted here are counts of
 * frames. Press, DragTo and WinRound play a round the way a player would: hold the button at the
 * origin, move over gems in order, then release.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game through the example's scene builders, the finger dragged by mouse input.
public class GameTests : EngineTest
{
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    /// <summary>
    /// Single makes the test fail if the scene holds no rune manager or more than one; the same
    /// holds for Ui.
    /// </summary>
    static ggjRuneManager Runes => Object.FindObjectsOfType<ggjRuneManager>().Single();
    static UIManager Ui => Object.FindObjectsOfType<UIManager>().Single();
    static T Named<T>(string name) where T : Component => Object.FindObjectsOfType<T>().Single(c => c.name == name);

    static void Load(int scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        FrameLoop.Run(1 / 60f);
    }

    // Scene 1 with its gems shown and play on.
    static void StartRound()
    {
        // Load plays one frame, and the 180 frames after it are the span the round start needs
        // before CANPLAY turns on.
        Load(1);
        Play(3);
        Assert.True(ggjRuneManager.CANPLAY);
    }

    static void Press()
    {
        // The pointer starts at the origin, where the finger rests while play is off, so holding
        // the button here picks the finger up; 0.1 s is six frames.
        MouseAt(0, 0);
        Input.SetMouseButton(0, true);
        Play(0.1f);
    }

    static void DragTo(GameObject gem)
    {
        MouseAt(gem.transform.position.x, gem.transform.position.y);
        Play(0.1f);
    }

    static void WinRound()
    {
        Press();
        // The gems are visited in the order currentGems holds them, which is the order the round
        // expects; Play(3) then lets the next round start.
        foreach (GameObject gem in Runes.currentGems) DragTo(gem);
        Input.SetMouseButton(0, false);
        Play(3);
    }

    /// <summary>
    /// Upper-casing matches the case the UI texts are compared in.
    /// </summary>
    static string Syllables(GameObject[] gems) => string.Concat(gems.Select(g => g.GetComponent<GemmaScript>().mSillabe)).ToUpper();

    [Fact]
    public void IntroFadesAtHalfSpeedThenLoadsTheGame()
    {
        Load(0);
        // 600 frames in, the story background is fully shown and the white panel has faded out;
        // the scene is still 0 at 25 s and has become 1 by 26.5 s.
        Play(10);
        Assert.Equal(1, Named<Image>("sfondoStoria").color.a, 3);
        Assert.Equal(0, Named<Image>("pannelloBianco").color.a);
        Play(15);
        Assert.Equal(0, Scene);
        Play(1.5f);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void RoundStartShowsTheIncantationsAndTheFirstGemsThenLetsPlay()
    {
        Load(1);
        Play(1);
        Assert.False(ggjRuneManager.CANPLAY);
        Play(2);
        Assert.True(ggjRuneManager.CANPLAY);
        Play(2);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Gemma").Length);
        Assert.Equal(Syllables(Runes.currentGems), Ui.frasi[0].text);
        foreach (Text frase in Ui.frasi)
        {
            Assert.Equal(1, frase.color.a, 3);
            // Each incantation is read as four two-letter syllables, which must all differ.
            Assert.Equal(4, Enumerable.Range(0, 4).Select(i => frase.text.Substring(2 * i, 2)).Distinct().Count());
        }
        for (int i = 0; i < 4; i++)
        {
            Assert.Same(Runes.currentGems[i].GetComponent<GemmaScript>().myImg2D, Runes.btnsGemme[i].overrideSprite.texture);
            Assert.Equal(1, Runes.btnsGemme[i].color.a, 3);
        }
    }

    [Fact]
    public void FourRightGemsWinTheRound()
    {
        StartRound();
        GameObject[] first = Runes.currentGems;
        Press();
        DragTo(first[0]);
        DragTo(first[1]);
        Assert.Equal(Syllables(first.Take(2).ToArray()), Ui.mCurrentSillabeContainer.text);
        // A used gem's button is dimmed to 0.2 alpha, and its particle object is switched on.
        Assert.Equal(0.2f, Runes.btnsGemme[0].color.a, 3);
        Assert.True(first[0].GetComponent<GemmaScript>().myPtSystGO.activeSelf);
        DragTo(first[2]);
        DragTo(first[3]);
        Assert.True(Named<AudioSource>("Bonus").isPlaying);
        Assert.False(ggjRuneManager.CANPLAY);
        Assert.NotSame(first, Runes.currentGems);
        Assert.Equal(Syllables(Runes.currentGems), Ui.frasi[1].text);
        // After the fourth right gem, the first incantation turns to this colour, play stops until
        // the next round, and no life is lost.
        Assert.Equal(new Color32(0, 234, 235, 255), (Color32)Ui.frasi[0].color);
        Assert.Equal(5, Runes.lives);
    }

    [Fact]
    public void WrongGemCostsALifeDimsTheLightAndShowsTheRoundAgain()
    {
        StartRound();
        Press();
        DragTo(Runes.allgemme.First(g => g != Runes.currentGems[0]));
        Assert.Equal(4, Runes.lives);
        Assert.Equal(4, Runes.mTimeLight.intensity, 3);
        Assert.True(Named<AudioSource>("Malus").isPlaying);
        Assert.False(ggjRuneManager.CANPLAY);
        // A wrong gem also sends the player back to the origin at once; after 3 s play resumes and
        // the last button is lit again.
        Assert.Equal(0, Runes.myPlayer.transform.position.magnitude);
        Input.SetMouseButton(0, false);
        Play(3);
        Assert.True(ggjRuneManager.CANPLAY);
        Assert.Equal(1, Runes.btnsGemme[3].color.a, 3);
    }

    [Fact]
    public void TimeBarRunningOutShakesThePanelAndCostsALife()
    {
        StartRound();
        Play(4);
        // Four seconds into play the bar has dropped, but not to zero; stepping one frame at a
        // time finds the exact frame a life is lost.
        Assert.InRange(Ui.barraTempo.value, 0.1f, 3);
        while (Runes.lives == 5) FrameLoop.Run(1 / 60f);
        Assert.Equal(0, Ui.barraTempo.value);
        Play(0.1f);
        // The panel is shaken within six frames of the bar running out and is back at the origin
        // 0.5 s later.
        Assert.NotEqual(Vector3.zero, Ui.panelBase.transform.position);
        Play(0.5f);
        Assert.Equal(Vector3.zero, Ui.panelBase.transform.position);
    }

    [Fact]
    public void NoLivesLeftLoadsGameOver()
    {
        StartRound();
        // With one life left, one wrong gem is enough to load scene 3 within 3 s.
        Runes.lives = 1;
        Press();
        DragTo(Runes.allgemme.First(g => g != Runes.currentGems[0]));
        Play(3);
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void FourRoundsWonLoadEnd()
    {
        StartRound();
        for (int round = 0; round < 3; round++) WinRound();
        Assert.Equal(1, Scene);
        WinRound();
        Assert.Equal(2, Scene);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void EndAndGameOverFadeThenLoadTheGameAt14AndAHalfSeconds(int scene)
    {
        Load(scene);
        // Counting the frame Load plays, 3.6 s is 217 frames and 14.4 s is 865 frames; the load
        // must fall between 865 and 877 frames, so the wizard's alpha of 1.5 is its value just
        // before the switch.
        Play(3.6f);
        Assert.Equal(0, Named<Image>("nero").color.a, 3);
        Play(10.8f);
        Assert.Equal(scene, Scene);
        Assert.Equal(1.5f, Named<Image>("mago").color.a, 3);
        Play(0.2f);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void FingerLightsUpFollowsTheMouseWhilePlayIsOnAndGoesHomeWhenOff()
    {
        StartRound();
        var finger = Object.FindObjectsOfType<zalnonex.Selrelia.zalnonexDragObjTest>().Single();
        // The finger's collider is 20 by 20 at rest and shrinks to 1 by 1 while it is being
        // dragged.
        Assert.Equal(new Vector2(20, 20), finger.myCol.size);
        Press();
        Play(0.9f);
        Assert.InRange(finger.mFingerLight.intensity, 1, 3.99f);
        Play(1.1f);
        Assert.Equal(4, finger.mFingerLight.intensity, 3);
        MouseAt(1, 0.2f);
        Play(0.1f);
        Assert.Equal(0, (new Vector3(1, 0.2f, 0) - finger.transform.position).magnitude, 3);
        Assert.Equal(Vector2.one, finger.myCol.size);
        MouseAt(1, 2);
        // One frame after the pointer jumps away, the collider is back to 20 by 20, while the
        // finger needs a few more frames to reach the new point.
        Play(1 / 60f);
        Assert.Equal(new Vector2(20, 20), finger.myCol.size);
        Play(0.1f);
        Assert.Equal(0, (new Vector3(1, 2, 0) - finger.transform.position).magnitude, 3);
        Input.SetMouseButton(0, false);
        Play(0.4f);
        Assert.Equal(0, finger.mFingerLight.intensity, 3);
        // Turning play off sends the finger home within a single frame, even with the light
        // already out.
        ggjRuneManager.CANPLAY = false;
        Play(1 / 60f);
        Assert.Equal(Vector3.zero, finger.transform.position);
    }

    [Fact]
    public void GemLightSwaysAndLooksAtItsTargetAndTheGemDrawsItsIconAndSyllable()
    {
        StartRound();
        GemmaScript gem = Object.FindObjectsOfType<GemmaScript>().First();
        gem.lightTarget = new GameObject("Target").transform;
        Vector3 before = gem.myLight.transform.position;
        Play(0.5f);
        Vector3 light = gem.myLight.transform.position;
        Assert.NotEqual(before, light);
        Vector3 toTarget = (gem.lightTarget.position - light).normalized;
        // The light's local forward axis must point within a small angle of the target.
        Assert.True(Vector3.Dot(gem.myLight.transform.rotation * new Vector3(0, 0, 1), toTarget) > 0.999f);

        Image icon = Runes.btnsGemme[0];
        gem.drawGUI(icon);
        Assert.Same(gem.myImg2D, icon.overrideSprite.texture);
        Assert.Equal(icon.sprite.rect, icon.overrideSprite.rect);
        gem.drawSillabe();
        Assert.EndsWith(gem.mSillabe, Ui.mCurrentSillabeContainer.text);
    }
}
