/*
 * Popup that closes itself through ScreenController when its close button is pressed; on hide it
 * kills the stored DOTween sequence, when one is set, before the base hide logic runs.
 */
using UnityEngine;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine.UI;

public class ConstructionCompletePopup : BasePopup
{

    private Sequence waitHideSequence;

    public override void OnStartPopup(Bundle bundle) {
        base.OnStartPopup(bundle);
    }

    public override void OnHidePopup() {
        if (waitHideSequence != null) {
            waitHideSequence.Kill();
        }
        base.OnHidePopup();
    }

    public void OnCloseButtonPress() {
        ScreenController.Instance.HideCurrentPopup(true);
    }
}
