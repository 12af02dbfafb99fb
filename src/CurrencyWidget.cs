/*
 * Displays one currency: an amount text, a localized name set by term, and a vault image.
 * AnimateReward builds a DOTween sequence in which copies of a source image appear one after
 * another, fly to that vault image's position, and are all destroyed when the sequence completes.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using DG.Tweening;
using System.Collections.Generic;

public class CurrencyWidget : MonoBehaviour
{
    [SerializeField]
    private Text currencyAmount;
    [SerializeField]
    private Localize localizedCurrencyName;
    [SerializeField]
    private Image vaultImage;

    public void SetLocalizedCurrencyName(string localizerId)
    {
        localizedCurrencyName.Term = localizerId;
    }

    public void UpdateCurrencyValue(string newValue)
    {
        currencyAmount.text = newValue;
    }

    public RectTransform GetVaultRt()
    {
        return vaultImage.rectTransform;
    }

    /// <summary>
    /// Creates vault clones and sends them to this widget's vault on the screen
    /// </summary>
    public Sequence AnimateReward(RectTransform vaultImageRt, 
        int count, 
        float flyTime, 
        float timeBetweenFlights,
        float timeBeforeStart,
        RectTransform animationLayer = null)
    {
        // Every clone is kept here so that the completion callback can destroy all of them.
        var clones = new List<RectTransform>();
        Sequence seq = DOTween.Sequence();
        // Start times grow by timeBetweenFlights per clone. With count 3, timeBeforeStart 0.5 and
        // timeBetweenFlights 0.2, clones start at 0.5, 0.7 and 0.9, and the sequence lasts 0.9 +
        // flyTime. A count of 0 returns an empty sequence.
        float timeOffset = 0.0f;
        GameObject imageGO = vaultImageRt.gameObject;
        for (int i = 0; i < count; i++)
        {
            var clone = Object.Instantiate(imageGO);
            // After the first pass, imageGO refers to the first clone, so every later clone is
            // copied from that clone and not from vaultImageRt's own object.
            if (i == 0)
            {
                imageGO = clone;
            }

            var cloneRt = clone.GetComponent<RectTransform>();
            // Parenting to the source and zeroing anchoredPosition places the clone on the source
            // image. SetParent keeps world position by default, so the clone stays there when
            // moved to animationLayer, and its scale is reset again after that move.
            cloneRt.SetParent(vaultImageRt);
            cloneRt.localScale = Vector2.one;
            cloneRt.anchoredPosition = Vector2.zero ;
            if (animationLayer != null)
            {
                cloneRt.SetParent(animationLayer);
            }
            cloneRt.localScale = Vector2.one;
            clones.Add(cloneRt);

            // Each clone stays hidden until the callback at its own start time activates it.
            cloneRt.gameObject.SetActive(false);
            seq.InsertCallback(timeBeforeStart + timeOffset, () =>
            {
                cloneRt.gameObject.SetActive(true);
            });

            // The target is the vault's world position read while the sequence is being built, and
            // each flight moves at constant speed because of the Linear ease.
            seq.Insert(timeBeforeStart + timeOffset, cloneRt.DOMove(GetVaultRt().position, flyTime).SetEase(Ease.Linear));
            timeOffset += timeBetweenFlights;
        }
        seq.OnComplete(() =>
        {
            foreach (var clone in clones)
            {
                Object.DestroyImmediate(clone.gameObject);
            }
        });
        return seq;
    }
}
