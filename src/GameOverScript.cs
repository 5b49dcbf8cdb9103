/*
 * Plays the game-over scene with the same timing as the ending scene, but the testo1 text fades in
 * together with mago at 2 s. When the sequence finishes at 14.5 s, scene index 1 is loaded.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverScript : MonoBehaviour
{

    public Image nero;
    public Image mago;
    public Text testo1;
    public Image pannelloBianco;

    private Sequence introSeq;

    // Use this for initialization
    void Start()
    {
        // This fade runs outside introSeq, so it has no effect on when the sequence completes.
        nero.DOFade(0, 3.5f).SetEase(Ease.InSine);

        introSeq = DOTween.Sequence();
        introSeq.Insert(2, mago.DOFade(1.5f, 4).SetEase(Ease.InSine));
        introSeq.Insert(2, testo1.DOFade(1.5f, 4).SetEase(Ease.InSine));
        introSeq.Insert(10, pannelloBianco.DOFade(1f, 4.5f).SetEase(Ease.InQuint));
        introSeq.OnComplete(onEndSeq);
    }

    private void onEndSeq()
    {
        SceneManager.LoadScene(1);
    }

}
