/*
 * When the scene starts, animates every object tagged Letterina: each image becomes transparent,
 * then fades in and drifts sideways back and forth.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GestoreLetterine : MonoBehaviour {

    public GameObject[] letterine;

    // Use this for initialization
    void Start () {

        Sequence introSeq = DOTween.Sequence();
        letterine = GameObject.FindGameObjectsWithTag("Letterina");
        int max =  letterine.Length;
        int i = -1;
        while (++i < max)
        {
            Image img = letterine[i].GetComponent<Image>();
            img.color = new Color(1,1,1,0);
            // Item i starts fading at 1 + 0.3i s, so item 2 starts at 1.6 s, and each fade lasts
            // 1.8 to 3.8 s.
            introSeq.Insert(i*0.3f+1, img.DOFade(1,0.8f+UnityEngine.Random.Range(1f,3f)).SetEase(Ease.OutQuad));

            // The relative X shift of up to 8 units repeats as 8 yoyo loops, an even count, so
            // each letter ends where it started.
            introSeq.Insert(i*0.4f+1, img.rectTransform.DOMoveX(UnityEngine.Random.Range(-8f,8f),3.8f).SetEase(Ease.OutQuad).SetRelative().SetLoops(8,LoopType.Yoyo));

        }

        
    }

}
