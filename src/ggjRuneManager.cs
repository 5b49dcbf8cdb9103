/*
 * Runs the game loop for matching gem combinations. Start collects the objects tagged Gemma,
 * builds four target combinations of four distinct gems each, and shows the first combination plus
 * all four sentences through UIManager. While the static CANPLAY is set, Update counts down a
 * per-round timer. checkCollision compares each gem it receives with the current combination in
 * order: a wrong gem or a timeout calls fail, and four matches call success. Both block play,
 * restart the UIManager intro (whose end sets CANPLAY again) and re-enable the colliders after
 * half a second.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ggjRuneManager : MonoBehaviour
{
    /// <summary>
    /// Each failed round removes one life; once lives drops below one, Update loads scene 3.
    /// </summary>
    public int lives = 5;
    float mElapsedTime;
    const float TOTAL_LEVEL_TIME = 10f;

    float MAX_LIGHT_INTENSITY;

    public Light mTimeLight;
    public GameObject myPlayer;
    public bool isPlaying;

    public int[] myIntPalReferencesOrderedValues = new int[6];
    float roundTime;
    /// <summary>
    /// Shared gate read by this class, UIManager and the drag script; while it is false the round
    /// timer and gem input stop.
    /// </summary>
    public static bool CANPLAY;

    public GameObject uiManagerGB;
    UIManager managerScript;
    public GameObject mBonus, mMalus;
    AudioSource mSfxBonus, mSfxMalus;

    /// <summary>
    /// Seconds allowed per round; UIManager also uses it as the slider's maximum.
    /// </summary>
    public static float SINGLETIME = 7f;

    public Image[] btnsGemme = new Image[4];
    public List<GameObject> allgemme = new List<GameObject>();

    public GameObject[] currentGems = new GameObject[4];

    /// <summary>
    /// The four generated combinations in play order. After GenerateSequence, currentGems
    /// references one of these arrays, which lets nextCurrent find it by reference with IndexOf.
    /// </summary>
    private List<GameObject[]> finalGoal = new List<GameObject[]>(4);
    public List<GameObject> selectedGems = new List<GameObject>(4);

    // Use this for initialization


    void Start()
    {
        // Must come before GenerateSequence, because its initGUI calls into managerScript.
        managerScript = uiManagerGB.GetComponent<UIManager>();
        isPlaying = true;
        allgemme = new List<GameObject>(GameObject.FindGameObjectsWithTag("Gemma"));
        mElapsedTime = 0f;
        MAX_LIGHT_INTENSITY = mTimeLight.intensity;

        // The light dims in equal steps per life: intensity 5 with 5 lives drops by 1 per fail and
        // reaches 0 on the last one.
        intensityToDecrease = MAX_LIGHT_INTENSITY / lives;
        GenerateSequence();
        mSfxBonus = mBonus.GetComponent<AudioSource>();
        mSfxMalus = mMalus.GetComponent<AudioSource>();
        Debug.Log("lives" + lives);
    }

    // Update is called once per frame
    void Update()
    {
        if (!CANPLAY) return;
        if (lives < 1)
        {
            Debug.Log("MORTO");
            SceneManager.LoadScene(3);
            return;
        }
        //RUN
        mElapsedTime += Time.deltaTime;

        roundTime += Time.deltaTime;
        // Passes the remaining time, e.g. 4.5 after 2.5s with SINGLETIME at 7.
        managerScript.updateSlider(SINGLETIME - roundTime);

        if (roundTime > SINGLETIME)
        {
            fail();
        }
    }

    void fail()
    {
        CANPLAY = false;
        // Clearing the selection and roundTime makes the next round start from the first gem with
        // a full timer.
        selectedGems.Clear();
        managerScript.restartIntro();

        roundTime = 0f;

        DecreaseLives();
        ResetGemsPartSystems();

        // Invoke looks the method up by name, so renaming ResetColliders breaks these delayed
        // calls without a compile error.
        Invoke("ResetColliders", 0.5f);
        Debug.Log("lives" + lives);
        mSfxMalus.Play();

    }

    void success()
    {
        CANPLAY = false;
        selectedGems.Clear();

        roundTime = 0f;
        managerScript.restartIntro();

        nextCurrent();
        Invoke("ResetColliders", 0.5f);
        mSfxBonus.Play();
    }

    public void checkCollision(GemmaScript gem)
    {
        managerScript.showSillabe(gem.mSillabe);
        selectedGems.Add(gem.gameObject);
        if (selectedGems.Count > 1)
        {
            GenerateTrailBetweenGems();
        }

        int collectedGems = selectedGems.Count;
        // Compares the whole selection so far with the same-length prefix of the target; the first
        // mismatch fails the round.
        for (int i = 0; i < collectedGems; i++)
        {
            GameObject selectedGem = selectedGems[i];
            GameObject currentGem = currentGems[i];
            if (selectedGem != currentGem)
            {
                fail();
                return;
            }
        }

        // Dims the target button for the position just matched; e.g. the third correct gem sets
        // btnsGemme[2] to 20% alpha.
        Image myBtnGemme = btnsGemme[collectedGems - 1];

        Color currColor = Color.white;
        currColor.a = 0.2f;
        myBtnGemme.color = currColor;


        if (collectedGems == currentGems.Length)
        {
            success();
        }
    }

    void GenerateTrailBetweenGems()
    {
        GameObject[] chosenGems = new GameObject[2];

        // Aims the previous gem's particle system at the newest gem and switches it on.
        chosenGems[0] = selectedGems[selectedGems.Count - 2];
        chosenGems[1] = selectedGems[selectedGems.Count - 1];


        if (chosenGems[0].GetComponent<GemmaScript>().myPartSystem != null)
        {
            chosenGems[0].GetComponent<GemmaScript>().myPartSystem.transform.LookAt(chosenGems[1].transform.position);
            chosenGems[0].GetComponent<GemmaScript>().myPartSystem.gameObject.SetActive(true);

        }

    }

    void ResetGemsPartSystems()
    {
        for (int i = 0; i < allgemme.Count; i++)
        {
            if (allgemme[i].GetComponent<GemmaScript>().myPtSystGO != null)
            {
                allgemme[i].GetComponent<GemmaScript>().myPtSystGO.SetActive(false);
            }

        }
        print("disattivati par sistems");
    }




    void GenerateSequence()
    {

        for (int i = 0; i < 4; i++)
        {

            // Uses a fresh copy for each combination, so gems are distinct within a combination
            // but may repeat across combinations.
            List<GameObject> remainingGems = new List<GameObject>(allgemme);
            GameObject[] chosenGems = new GameObject[4];

            int j = -1;

            // Assumes there are at least six tagged gems; with fewer, this index throws.
            while (++j < 6)
            {
                GameObject gem = remainingGems[j];
                gem.GetComponent<SphereCollider>().enabled = true;
            }


            j = -1;
            while (++j < chosenGems.Length)
            {
                //dal primo estraiamo 4 elementi in maniera random

                int rand = UnityEngine.Random.Range(0, remainingGems.Count);

                GameObject randomGem = remainingGems[rand];

                chosenGems[j] = randomGem;

                remainingGems.RemoveAt(rand);

            }
            finalGoal.Add(chosenGems);
        }

        currentGems = finalGoal[0];
        initGUI();
        Invoke("ResetColliders", 0.5f);
    }



    void nextCurrent()
    {
        int old_index = finalGoal.IndexOf(currentGems);
        if (old_index < finalGoal.Count - 1)
        {
            old_index++;
            currentGems = finalGoal[old_index];
            Invoke("ResetColliders", 0.5f);
            // Passes the index of the finished combination: leaving combination 0 moves
            // currentGems to 1 and highlights sentence 0.
            drawGUI(old_index - 1);
        }
        else
        {
            // After the last combination, the final sentence is highlighted before scene 2 loads.
            drawGUI(old_index);
            SceneManager.LoadScene(2);
        }

        ResetGemsPartSystems();
    }

    void drawGUI(int stageIdx)
    {
        int len = currentGems.Length;
        for (int i = 0; i < len; i++)
        {
            GameObject g = currentGems[i];
            Image btnGem = btnsGemme[i];

            Color currColor = Color.white;
            currColor.a = 0f;
            btnGem.color = currColor;
            g.GetComponent<GemmaScript>().drawGUI(btnGem);

        }

        managerScript.updateSentence(stageIdx);

    }

    void initGUI()
    {
        int len = currentGems.Length;
        for (int i = 0; i < len; i++)
        {
            GameObject g = currentGems[i];
            Image btnGem = btnsGemme[i];

            Color currColor = Color.white;
            currColor.a = 0f;
            btnGem.color = currColor;
            g.GetComponent<GemmaScript>().drawGUI(btnGem);

        }


        // Each sentence is its combination's syllables joined and uppercased, one per combination,
        // in play order.
        List<string> frasiIncantazione = new List<string>(4);
        foreach (GameObject[] form in finalGoal)
        {
            string final = string.Empty;
            foreach (var gem in form)
            {
                final += gem.GetComponent<GemmaScript>().mSillabe;
            }
            frasiIncantazione.Add(final.ToUpper());
        }
        managerScript.initMagic(frasiIncantazione.ToArray());
    }


    void ResetColliders()
    {
        int j = -1;
        while (++j < 6)
        {
            GameObject gem = allgemme[j];
            gem.GetComponent<SphereCollider>().enabled = true;
            Debug.LogWarning(gem.name + " col: " + gem.GetComponent<SphereCollider>().enabled);
        }
    }
    private void DecreaseLives()
    {
        lives--;
        mTimeLight.intensity -= intensityToDecrease;
    }

    float intensityToDecrease = 0f;
}
