/*
 * Checks gem selections against an expected order. Each selected gem's value is appended, and
 * every position so far is compared with the correct sequence. A mismatch logs failure and clears
 * the selection so the player starts over; otherwise success is logged, and a whole match clears
 * it too, so the next pick begins a new attempt.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {

    private List<int> mCorrectSequence;
    private List<int> mCurrentSequence;

    // Use this for initialization
    void Start()
    {
        Debug.Log("GameController created");
        mCorrectSequence = new List<int>(4);
        mCurrentSequence = new List<int>(4);
        // The expected order is value 1, then value 2.
        mCorrectSequence.Add(1);
        mCorrectSequence.Add(2);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void onGemSelected(GemmaScript gem)
    {
        mCurrentSequence.Add(gem.value);

        int max = mCurrentSequence.Count;
        // Example: selecting 1 then 3 fails at index 1 and clears the list, so the next pick is
        // compared at index 0.
        for( int i = 0; i < max; i++)
        {
            int correctVal = mCorrectSequence[i];
            int currentVal = mCurrentSequence[i];

            if( correctVal != currentVal)
            {
                failure();
                mCurrentSequence.Clear();
                return;
            }
        }

        // arrivato qui sei corretto
        if (max == mCorrectSequence.Count)
        {
            mCurrentSequence.Clear();
        }
        success();
    }

    private void failure()
    {
        Debug.Log("Failed to match");
    }

    private void success()
    {
        Debug.Log("Success match");
    }

}
