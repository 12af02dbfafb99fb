/*
 * One recycled cell in a horizontal list that shows a single mission step. ScrollCellIndex
 * receives the cell index, sizes the cell to the popup's measured height, fetches that step from
 * MissionsPopup and calls InitItem. InitItem fills in the step number and localized text and picks
 * a view. A step that is achieved but whose reward has not been seen shows the reward, then after
 * one second flies a particle to the coin counter and switches to the completed view. Sprites
 * cycle by index modulo 4, and the last entry of each list is kept for completed steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class MissionStepsItem : MonoBehaviour {

	public List<Sprite> backgroundsList;
    public List<Sprite> backgroundsInfoList;
    public List<Sprite> curvesList;
    public List<Sprite> lightsList;
    public List<Sprite> dotsList;

    public Image backgroundImage;

    public Image lightComepleteImage;

    public Image backgroundInfoImage;

    public Image curveImage;

    public Image shineLightImage;

    public Image dotImage;

    public Image lineImage;

    public Text dotCountText;

    public Text descriptionStepText;

    public GameObject completedStepPanel;

    public GameObject notCompletedStepPanel;

    public TargetParticle targetParticle;

    public Text sellfeMoneyText;

    public Text expirienceText;



    /// <summary>
    /// Set in ScrollCellIndex. RewardView reads this field, not InitItem's parameter of the same
    /// name.
    /// </summary>
    StepsResponse.MissionStep stepData;
    int idx;
    /// <summary>
    /// idx % 4 picks the sprite set; for example, idx 6 gives 2, the third sprite in each list.
    /// </summary>
    int modF;


    public void InitItem(StepsResponse.MissionStep stepData)
    {

        // Cells are reused while scrolling, so an animation still scheduled for the previous step
        // is cancelled before the new data is shown.
        CancelInvoke("PlayAnimation");

        modF = idx % 4;

        // The shown number is one-based: idx 0 displays "1".
        dotCountText.text = "" + (idx + 1);

        string desc = I2.Loc.ScriptLocalization.Get(stepData.translation_key);
        string constantText = "{dont_touch_and_dont_translate}";

        // The localized text may contain this placeholder. It is replaced by the step's building
        // name or, when that is empty, by a localized fallback string.
        if (desc.Contains(constantText))
        {
            if (!string.IsNullOrEmpty(stepData.building_name))
            {
                desc = desc.Replace(constantText, stepData.building_name);
            }
            else
            {
                desc = desc.Replace(constantText, I2.Loc.ScriptLocalization.Get("mission_step_1st_social_network"));
            }

        }
        descriptionStepText.text = desc;


        LocalizationController.Instance.AdjustRTL(descriptionStepText);

        // Only the cell at index 0 turns lineImage on.
        if (idx == 0)
        {
            lineImage.gameObject.SetActive(true);

        }

        // Three cases: achieved and seen shows the completed view; achieved but unseen shows the
        // reward view and schedules the animation unless the particle is already playing; not
        // achieved shows the reward view.
        if (stepData.is_achieved == 1)
        {
            if (stepData.is_win_seen_by_user == 1)
            {
                CompleteView();
            }
            else
            {
                RewardView();

                if( !targetParticle.IsPlay)
                {
                    Invoke("PlayAnimation", 1f);
                }
            }
        }
        else
        {
            RewardView();
        }

    }


    void CompleteView()
    {

        notCompletedStepPanel.SetActive(false);
        completedStepPanel.SetActive(true);

        InitByMod(true);
    }

    void RewardView()
    {
        completedStepPanel.SetActive(false);
        notCompletedStepPanel.SetActive(true);

        sellfeMoneyText.text = stepData.sm + "";
        expirienceText.text = stepData.xp + "";

       InitByMod(false);
    }

    void PlayAnimation()
    {
        // OnAnimationComplete runs when the particle reports completion, which marks the step seen
        // and switches the view.
        targetParticle.CompleteAction += OnAnimationComplete;
        targetParticle.SetTarget(MapScreen.Instance.CurrencyPanel.GetJalvidorMoneyCoinTransform());
        targetParticle.Play();
    }

    void OnAnimationComplete()
    {
        stepData.is_win_seen_by_user = 1;
        CompleteView();
    }



    void ScrollCellIndex(int idx)
    {
        this.idx = idx;

        // The width delta is 0; the height comes from the popup's measured list height.
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, MissionsPopup.Instance.GetHeight());


        stepData = MissionsPopup.Instance.GetMissionsByIndex(idx);

        InitItem(stepData);
    }


    /// <summary>
    /// Completed steps use the last sprite of each list and leave backgroundInfoImage unchanged.
    /// Other steps use the modF-th entry, so each list needs at least four sprites for that case.
    /// </summary>
    void InitByMod(bool isComplete)
    {
        if (isComplete)
        {
            backgroundImage.sprite = this.backgroundsList[this.backgroundsList.Count - 1];
            curveImage.sprite = this.curvesList[this.curvesList.Count - 1];
            shineLightImage.sprite = this.lightsList[this.lightsList.Count - 1];
            dotImage.sprite = this.dotsList[this.dotsList.Count - 1];
            lightComepleteImage.gameObject.SetActive(true);
        }
        else
        {

            if (modF < 4)
            {
                backgroundImage.sprite = this.backgroundsList[modF];
                backgroundInfoImage.sprite = this.backgroundsInfoList[modF];
                curveImage.sprite = this.curvesList[modF];
                shineLightImage.sprite = this.lightsList[modF];
                dotImage.sprite = this.dotsList[modF];

                lightComepleteImage.gameObject.SetActive(false);
            }
        }
    }

}
