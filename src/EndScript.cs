/*
 * Plays the ending scene: nero fades out over 3.5 s while a sequence fades in mago from 2 s and
 * pannelloBianco from 10 s, then loads scene index 1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndScript : MonoBehaviour
{

    public Image nero;
    public Image mago;
    public Image logo;
    public Image testo1;
    public Image pannelloBianco;

    private Sequence introSeq;

    // Use this for initialization
    void Start()
    {
        nero.DOFade(0, 3.5f).SetEase(Ease.InSine);

        introSeq = DOTween.Sequence();
        introSeq.Insert(2, mago.DOFade(1.5f, 4).SetEase(Ease.InSine));
        introSeq.Insert(10, pannelloBianco.DOFade(1f, 4.5f).SetEase(Ease.InQuint));
        // The sequence ends at 10 + 4.5 = 14.5 s, which is when the scene changes.
        introSeq.OnComplete(onEndSeq);
    }

    private void onEndSeq()
    {
        SceneManager.LoadScene(1);
    }

}
