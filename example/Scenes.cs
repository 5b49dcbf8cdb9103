// The engine's part for the game: one builder per build index, creating the objects and components
// that the scripts' fields need, as the game's scenes would hold them. Art is blank placeholders.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using zalnonex.Selrelia;

public static class Scenes
{
    public static void Register()
    {
        Action[] builders = { BuildIntro, BuildGame, BuildEnd, BuildGameOver };
        for (int i = 0; i < builders.Length; i++)
        {
            int index = i;
            SceneManager.RegisterBuilder(index, () =>
            {
                Console.WriteLine("scene " + index);
                builders[index]();
            });
        }
    }

    static void BuildIntro()
    {
        MainCamera();
        IntroScript intro = new GameObject("Intro").AddComponent<IntroScript>();
        intro.sfondoStoria = Picture("sfondoStoria", 0);
        intro.testo1 = Picture("testo1", 0);
        intro.testo2 = Picture("testo2", 0);
        intro.libro = Picture("libro", 0);
        intro.mago = Picture("mago", 0);
        intro.macchia = Picture("macchia", 0);
        intro.pannelloBianco = Picture("pannelloBianco", 0);
    }

    static void BuildGame()
    {
        MainCamera();
        UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
        ggjRuneManager runes = new GameObject("RuneManager").AddComponent<ggjRuneManager>();
        runes.mTimeLight = new GameObject("TimeLight").AddComponent<Light>();
        runes.mTimeLight.intensity = 5;
        runes.uiManagerGB = ui.gameObject;
        runes.mBonus = new GameObject("Bonus").AddComponent<AudioSource>().gameObject;
        runes.mMalus = new GameObject("Malus").AddComponent<AudioSource>().gameObject;
        for (int i = 0; i < runes.btnsGemme.Length; i++) runes.btnsGemme[i] = Picture("gemIcon" + i, 0);

        ui.pannellointro = Picture("pannellointro", 1);
        ui.mCurrentSillabeContainer = Label("sillaba");
        ui.frasi = new Text[4];
        for (int i = 0; i < ui.frasi.Length; i++) ui.frasi[i] = Label("frase" + i);
        ui.sillabe = runes.btnsGemme;
        ui.barraTempo = new GameObject("barraTempo").AddComponent<Slider>();
        ui.barraTempo.maxValue = ggjRuneManager.SINGLETIME;
        ui.panelBase = Picture("panelBase", 1);

        var finger = new GameObject("Finger") { tag = "Player" };
        zalnonexDragObjTest drag = finger.AddComponent<zalnonexDragObjTest>();
        drag.myCol = finger.AddComponent<BoxCollider2D>();
        drag.mFingerLight = Child<Light>(finger, "FingerLight");
        finger.AddComponent<SphereCollider>();
        runes.myPlayer = finger;

        for (int i = 0; i < 6; i++)
        {
            var gem = new GameObject("Gemma" + i) { tag = "Gemma" };
            gem.transform.position = new Vector3(4 * MathF.Cos(i * MathF.PI / 3), 3 * MathF.Sin(i * MathF.PI / 3), 0);
            GemmaScript script = gem.AddComponent<GemmaScript>();
            script.myRuneManager = runes;
            script.mUiManager = ui;
            script.myImg2D = new Texture2D(64, 64);
            script.myLight = Child<Light>(gem, "Light");
            script.mSillabe = GameManager.sillabe[i];
            script.myPartSystem = Child<ParticleSystem>(gem, "Trail");
            script.myPartSystem.gameObject.SetActive(false);
            script.value = i;
            gem.AddComponent<SphereCollider>().isTrigger = true;
        }
    }

    static void BuildEnd()
    {
        MainCamera();
        EndScript end = new GameObject("End").AddComponent<EndScript>();
        end.nero = Picture("nero", 1);
        end.mago = Picture("mago", 0);
        end.logo = Picture("logo", 0);
        end.testo1 = Picture("testo1", 0);
        end.pannelloBianco = Picture("pannelloBianco", 0);
    }

    static void BuildGameOver()
    {
        MainCamera();
        GameOverScript over = new GameObject("GameOver").AddComponent<GameOverScript>();
        over.nero = Picture("nero", 1);
        over.mago = Picture("mago", 0);
        over.testo1 = Label("testo1");
        over.testo1.text = "GAME OVER";
        over.pannelloBianco = Picture("pannelloBianco", 0);
    }

    static void MainCamera()
    {
        Camera camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
    }

    // An image with a blank placeholder sprite.
    static Image Picture(string name, float alpha)
    {
        Image image = new GameObject(name).AddComponent<Image>();
        image.sprite = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
        image.color = new Color(1, 1, 1, alpha);
        return image;
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    static T Child<T>(GameObject parent, string name) where T : Component, new()
    {
        T child = new GameObject(name).AddComponent<T>();
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = Vector3.zero;
        return child;
    }
}
