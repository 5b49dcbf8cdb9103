/*
 * Drives the round HUD. Start hides every sentence text and syllable image, fades out the intro
 * panel and builds a reusable DOTween sequence that pops the syllable images in. When that
 * sequence completes it sets ggjRuneManager.CANPLAY, which lets a round run. ggjRuneManager then
 * feeds this class the sentences, the remaining time each frame, the typed syllables and the
 * completed sentence indices. Between rounds it calls restartIntro to replay the pop-in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

    public Image pannellointro;
    public Text mCurrentSillabeContainer;
    public Text[] frasi;
    public Image[] sillabe;
    public int corrente;
    float tempoStart, tempoCorrente;
    public Slider barraTempo;

    public Image panelBase;

    Sequence introSeq;
	void Start () {

        // The slider spans the per-round time and starts full at SINGLETIME, which is 7 by
        // default.
        barraTempo.maxValue = barraTempo.value = ggjRuneManager.SINGLETIME;
        reset();
        pannellointro.gameObject.SetActive(true);
        pannellointro.DOFade(0, 1.2f).SetEase(Ease.InSine);
        introSeq = DOTween.Sequence();
        // Kept alive after it completes so that restartIntro can rewind and replay it every round.
        introSeq.SetAutoKill(false);
        int len = sillabe.Length;
        int i = -1;
        makeSillabe();

        while (++i < len)
        {
            Image gem = sillabe[i];
            // Images are staggered 0.3s apart starting at 1s. With four images the last one starts
            // at 1.9s, and the sequence finishes at 2.7s when its 0.8s fade ends.
            introSeq.Insert(i * 0.3f + 1f, gem.DOFade(1.0f, 0.8f).SetEase(Ease.OutQuad));
            introSeq.Insert(i * 0.3f + 1f, gem.rectTransform.DOShakeScale(.5f, 2f, 10, 90).SetEase(Ease.OutQuad));
        }


        introSeq.OnComplete(onEndShowGemme);

    }

    public void initMagic(string[] magic)
    {
        int len = frasi.Length;
        int i = -1;
        while (++i < len)
        {
            Text fraseMagica = frasi[i];
            // Requires magic to have at least as many entries as frasi. Each text fades in one
            // second after the previous one, at 1s, 2s, 3s and so on.
            fraseMagica.text = magic[i];
            fraseMagica.DOFade(1f, 0.6f).SetEase(Ease.InSine).SetDelay(1f * i + 1f);
        }

    }

    public void restartIntro()
    {
        introSeq.Restart(true);
        // Shakes the typed-syllable text, then clears it once the shake ends.
        mCurrentSillabeContainer.rectTransform.DOShakeScale(.5f, 2f, 10, 90).SetEase(Ease.OutQuad).OnComplete(resetSillaba);
    }
    void resetSillaba()
    {
        mCurrentSillabeContainer.text = string.Empty;
    }

    void onEndShowGemme()
    {
        tempoStart = Time.time;
        tempoCorrente = 0;
        ggjRuneManager.CANPLAY = true;
    }
    void makeSillabe()
    {
        GameManager.generaFrase();
    }
    public void updateSentence(int sentenceIdx)
    {
        Text magicaIncantazione = frasi[sentenceIdx];
        magicaIncantazione.color = new Color32(0, 234, 235, 255);
    }

    void Update__()
    {


    }

    public void updateSlider(float newValue)
    {
        barraTempo.value = newValue;

        // Reaching zero blocks play and shakes the panel; showEndScene reopens play when the shake
        // ends.
        if (barraTempo.value == 0)
        {

            ggjRuneManager.CANPLAY = false;
            showHitAnim();
        }
    }

    void showHitAnim()
    {

        panelBase.rectTransform.DOShakePosition(.3f, 30, 30, 90).SetEase(Ease.OutQuad).OnComplete(showEndScene);
    }

    void showEndScene()
    {
        ggjRuneManager.CANPLAY = true;
    }

    public void showSillabe(string sillabe)
    {
        string lastSillabe = mCurrentSillabeContainer.text;
        lastSillabe += sillabe;
        mCurrentSillabeContainer.text = lastSillabe.ToUpper();
    }

    public void reset()
    {
        int len = frasi.Length;
        Debug.Log(" frasi.Length" + frasi.Length);
        while (--len > -1)
        {
            Text curr = frasi[len];
            Color32 newColor = curr.color;
            newColor.a = 0;
            curr.color = newColor;
        }
        len = sillabe.Length;
        while (--len > -1)
        {
            Image curr = sillabe[len];
            Color32 newColor = curr.color;
            newColor.a = 0;
            curr.color = newColor;
        }




    }

}
