/*
 * Holds game-wide settings in static fields and fills frase with four phrases built from the
 * syllable list.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public static int ENERGY = 1000;
    public static bool INGAME = true;
    public static string[] frase = new string[4];
    public static string[] sillabe = { "DO", "RE", "MI", "FA", "SO", "LA", "PU", "QA", "RI", "WO" };
    public static float singleTime = 5f;

    public static void generaFrase()
    {
        Debug.Log("generaFrase");
        int max = frase.Length;
        int max2 = 4;
        string s1 = string.Empty;
        string s1_old = string.Empty;
        string fr = string.Empty;
        // The outer loop fills frase from index 3 down to 0, and the inner loop joins four
        // syllables per phrase.
        while (--max >= 0)
        {
            while (--max2 >= 0)
            {
                // Integer Random.Range excludes its upper bound, so the index stays within 0 to 9.
                s1 = sillabe[Random.Range(0, sillabe.Length)];
                // A syllable is redrawn while it matches the previous one, and that check carries
                // over into the next phrase.
                while (s1.Equals(s1_old))
                {
                    s1 = sillabe[Random.Range(0, sillabe.Length)];
                }
                s1_old = s1;
                fr += s1_old;
            }
            max2 = 4;
            frase[max] = fr;
            fr = string.Empty;
        }

        // These fixed phrases always replace the generated ones.
        frase[0] = "ALWUDIKU";
        frase[1] = "SEKIFOGA";
        frase[2] = "TERAMEZU";
        frase[3] = "ZUMAKERU";
    }

}
