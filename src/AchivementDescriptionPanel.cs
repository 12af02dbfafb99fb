/*
 * Fills the trophy detail texts from one achievement record: the localized type and name, the day
 * it was earned, and the rewards, with money shown to two decimals and experience shown as a whole
 * number.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AchivementDescriptionPanel : MonoBehaviour
{
    public Text typeDescriptionText;
    public Text nameDescriptionText;

    public Text dateDescriptionText;
    public Text moneyText;
    public Text expText;

    public void SetDescriptionData(GetAchivementsResponse.Achievement achivementData)
    {
        // The name is localized only when the type key is present. The name key is upper-cased
        // before lookup, so it must not be null whenever the type key is set.
        if(achivementData.translation_key_for_achievement_type!=null)
        {
            typeDescriptionText.text = I2.Loc.ScriptLocalization.Get(achivementData.translation_key_for_achievement_type);
            nameDescriptionText.text = I2.Loc.ScriptLocalization.Get(achivementData.translation_key_for_name.ToUpper());
        }

        if(achivementData.achieved_at!=null)
        {
            double achievedDate = 0;
            // TryParse leaves 0 when the text is not a number, and that 0 is passed on as the
            // timestamp.
            double.TryParse(achivementData.achieved_at, out achievedDate);
            DateTime t = DateFormatHelper.UnixTimeStampToDateTime(achievedDate);
            // Day and month are not zero-padded, so single-digit values show as one character.
            dateDescriptionText.text = t.Day + "/" + t.Month + "/" + t.Year;
        }
        else
        {
            dateDescriptionText.text = string.Empty;
        }
        moneyText.text = string.Format("{0:0.00}", achivementData.sm_rewarded);
        expText.text = string.Format("{0:0}", achivementData.xp_rewarded);
    }
}
