/*
 * Plays a one-shot intro: Start builds a DOTween sequence that fades the images in and out at
 * fixed timeline offsets and slides macchia. It ends by fading pannelloBianco in over everything.
 * When the sequence completes, onEndSeq loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class IntroScript : MonoBehaviour {
	public Image sfondoStoria;
	public  Image testo1, testo2;
    public  Image libro, mago;
    public  Image macchia;
    public  Image pannelloBianco;

    Sequence introSeq;

    // Use this for initialization
    void Start () {
        
        introSeq = DOTween.Sequence();

        introSeq.Insert(1f, sfondoStoria.DOFade(1, 3.3f).SetEase(Ease.InSine));
        introSeq.Insert(2f, mago.DOFade(1f, 2f).SetEase(Ease.InSine));
        introSeq.Insert(3f, testo1.DOFade(1f, 1.5f).SetEase(Ease.InSine));
        introSeq.Insert(3f, macchia.DOFade(.9f, 1.5f).SetEase(Ease.InSine));
        introSeq.Insert(3f, macchia.rectTransform.DOLocalMove(new Vector3(-60, -60, 0), 5f).SetEase(Ease.OutSine));

        introSeq.Insert(6.5f, mago.DOFade(0f, 1f).SetEase(Ease.InSine));
        introSeq.Insert(6.5f, testo1.DOFade(0f, 1f).SetEase(Ease.InSine));
        introSeq.Insert(7f, macchia.DOFade(0f, 1.3f).SetEase(Ease.InSine));

        introSeq.Insert(7f, libro.DOFade(1f, 2f).SetEase(Ease.InSine));
        introSeq.Insert(8f, testo2.DOFade(1f, 1.5f).SetEase(Ease.InSine));

        introSeq.Insert(11.5f, pannelloBianco.DOFade(1f, 1.5f).SetEase(Ease.InQuint));
        introSeq.OnComplete(onEndSeq);

        // Halves the playback speed, so every offset and duration takes twice as long in real
        // time. For example, the white panel ends at timeline 13s (11.5 + 1.5), which is about 26s
        // after start.
        introSeq.timeScale = 0.5f;

        
    }

    void onEndSeq()
    {
        SceneManager.LoadScene(1);

    }
}
