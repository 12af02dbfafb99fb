/*
 * Popup that lists the steps of one mission and lets the user start it. OnStartPopup reads the
 * mission and steps JSON from the bundle, and InitList stores the steps, shows the accept button
 * or the go panel, and gives the loop scroll rect its item count. Cells reach this popup through
 * Instance to get their step and height. Update waits until the list area has been laid out taller
 * than 200 before recording that height and showing the list. Accept posts a start request; on
 * success it may turn on the mission tutorial, then closes the popup and shows a toast.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using UniRx;

public class MissionsPopup : BasePopup {

    public LoopHorizontalScrollRect loopVerticalScrollRect;
    public RectTransform listContent;

    public Text missionNameText;
    public Text missionKellyHintText;
    public Button acceptButton;
    public GameObject goPanel;

    public RectTransform listMissionsRect;
    public GameObject missionsListPanel;

    /// <summary>
    /// Set in Awake; list cells read the popup through this static.
    /// </summary>
    private static MissionsPopup _instance = null;
    private MissionsResponse.Mission mission;
    private List<StepsResponse.MissionStep> steps;

    private bool isContentCreated = false;

    private float itemHeight;

    public static MissionsPopup Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }


    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        // Reset on every open so that Update measures the list height again.
        isContentCreated = false;

        if (bundle != null)
        {

            mission = JsonConvert.DeserializeObject<MissionsResponse.Mission>(bundle.GetValueStr("missions_data_bundle_key"));

            StepsResponse stepsResponse = JsonConvert.DeserializeObject<StepsResponse>(bundle.GetValueStr("missions_steps_data_bundle_key"));

            // If the bundle is null, the status is not OK or the steps are null, the list is not
            // set up and the texts keep their previous values.
            if (stepsResponse.IsStatusOk() && stepsResponse.data.missionSteps != null)
            {
                this.InitList(stepsResponse.data.missionSteps);

                missionNameText.text = I2.Loc.ScriptLocalization.Get(mission.translation_key);
                // The hint key is the mission key with "_description" appended.
                missionKellyHintText.text = I2.Loc.ScriptLocalization.Get(mission.translation_key + "_description");

            }
            
        }
    }


    


    public void Update()
    {
        float height = listMissionsRect.GetComponent<RectTransform>().rect.height;

        // The height is checked every frame until it exceeds 200; it is then stored once as the
        // item height, and the list panel is activated.
        if(!isContentCreated && height > 200f)
        {
            isContentCreated = true;

            itemHeight = height;
            missionsListPanel.SetActive(true);
        }
    }
  

    public void OnCloseClick()
    {
        // Close and "not now" do the same thing: hide the popup and refresh the balance from the
        // server.
        ScreenController.Instance.HideCurrentPopup();
        EconomyController.Instance.RefreshUserBalanceFromServer(null);
    }

    public void OnNotNowClick()
    {
        ScreenController.Instance.HideCurrentPopup();
        EconomyController.Instance.RefreshUserBalanceFromServer(null);
    }

    public void OnAcceptClick()
    {
        StartMission();
    }



    private void InitList(List<StepsResponse.MissionStep> steps)
    {

        this.steps = steps;

        // A mission that has already started shows the go panel instead of the accept button and
        // may turn on the tutorial right away.
        if(mission.is_started == 1)
        {
            EnableTutorialIfMissionExists();
            acceptButton.gameObject.SetActive(false);
            goPanel.SetActive(true);
        }  else
        {
            acceptButton.gameObject.SetActive(true);
            goPanel.SetActive(false);
        }

        // The scroll rect only gets the count; cells fetch their data by index through
        // GetMissionsByIndex.
        loopVerticalScrollRect.totalCount = steps.Count;
        loopVerticalScrollRect.RefreshCells();
    }

    public StepsResponse.MissionStep GetMissionsByIndex(int index)
    {
        // The index is not checked; an index outside the list throws ArgumentOutOfRangeException.
        return this.steps[index];
    }

    public float GetHeight()
    {
        return itemHeight;
    }

    public void UpdateListItemsUI(float margin)
    {
        // Visits only direct children of listContent and updates those that carry a
        // StoreStuffItem.
        foreach (RectTransform child in listContent)
        {
            if (child.gameObject.GetComponent<StoreStuffItem>() != null)
            {
                child.gameObject.GetComponent<StoreStuffItem>().UpdateMarginPriceUI(margin);
            }
        }
    }



    public void StartMission()
    {
        ScreenController.Instance.ShowLoader();
        // The POST sends a one-byte body with the default authorization headers; a request error
        // is reported with the full exception text.
        UniRx.ObservableWWW.Post(URLHelper.SartMissionUrl(mission.id), new System.Byte[1], URLHelper.GetDefaultAuthoriazationHeaders()).Subscribe(x =>
        {
            ParseStartMission(x);
        }, ex =>
        { RestController.Instance.responseHandler.BaseResponseError(ex.ToString(), SFErrorType.warning); });
    }

    private void ParseStartMission(string response)
    {
        BaseResponse baseResponse = JsonConvert.DeserializeObject<BaseResponse>(response);

        // On success the loader is hidden here; on failure the shared error handler is called.
        if (baseResponse.IsStatusOk())
        {
            EnableTutorialIfMissionExists();
            ScreenController.Instance.HideLoader();
            ScreenController.Instance.HideCurrentPopup();
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.mission_started_message, SFErrorType.info, 2f);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(baseResponse);
        }
    }

    private void EnableTutorialIfMissionExists()
    {
        foreach (StepsResponse.MissionStep s in steps)
        {
            // Runs for each step with id 3 that is not yet achieved: it marks the mission as
            // started, sets the mission tutorial flag to false and shows the store step of the
            // tutorial.
            if (s.id == 3 && s.is_achieved == 0)
            {
                PlayerPrefsHelper.SetMissionStarted(true);
                PlayerPrefsHelper.SetTutorialForMission(false);
                TutorialController.Instance.ShowMissionStepOnStore();
            }
        }
    }


}
