/*
 * Holds the game's tutorial scripts as scenarios of numbered steps. It also tracks which step keys
 * the player has completed; a key is the scenario type followed by the step index, such as
 * "shop_3". InitScenarios must run before anything else: it builds the step table and adopts the
 * server's list of completed keys. ShowTutorialStepIfAvailable lets a step play only when its key
 * is unsaved and the previous index is saved. PlayStepForScenario then finds the Step and, after a
 * short coroutine wait, shows its text through TutorialController, a hand pointer at a
 * RectTransform chosen by GetRtForType, or both. Completing a step adds its key to the local list
 * and POSTs it to the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using I2.Loc;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// Scenarios is null until InitScenarios runs. Each lookup method checks for that, but the
/// completion methods expect savedTutorials to be set.
/// </summary>
public class TutorialStepsScenarios : MonoBehaviour
{
    /// <summary>
    /// Chooses the work ExecuteTutorialStep does: a text popup, a hand animation, or both. Each
    /// Step constructor sets a fixed value.
    /// </summary>
    public enum StepType
    {
        Text,
        Hand,
        TextAndHand
    }

    /// <summary>
    /// Each value picks a case in GetRtForType. None has no case there, and SwipeDown and
    /// SwipeDownToMesseges set the RectTransform to null, so these three give a null target.
    /// </summary>
    public enum TransformType
    {
        None,
        UserMarketButton,
        EmptyGreenPoint,
        ConstructionPopupItem,
        ConstructionInfoBuildButtonRt,
        StoreBuilding,
        SwipeDown,
        YourStoreProduct,
        MarginScroller,
        MissionButton,
        ConnectToPhoneButton,
        ConnectButton,
        SwipeDownToMesseges,
        MessageTemplate,
        NewsletterAddCollectionItem,
        ListOfContactsButton,
        DoneSelectingContactsButton,
        SendMessegeButton,
        MessageTemplateSms,
        SmsListOfContactsButton,
        SmsSendButton,
        SocialMediaYesButton,
        MarketingOptionsButton,
        MarketingOptionsCollectionItem,
        MarketingProductToShare,
        MarketingPostButton,
        FacebookSelectPageOkButton,
        PostToFacebookButton
    }

    /// <summary>
    /// Type is the key prefix and includes its trailing underscore, for example "bank_". Step keys
    /// are built as Type plus Step.Index.
    /// </summary>
    public class Scenario
    {
        public Scenario(string type, List<Step> steps)
        {
            Type = type;
            Steps = steps;
        }

        public string Type { get; set; }
        public List<Step> Steps { get; set; }
    }

    /// <summary>
    /// Step objects live inside Scenarios, and several methods below write to them at run time
    /// (Delay, ReplaceValue and the correction values). Those changes stay until InitScenarios
    /// builds a new table.
    /// </summary>
    public class Step
    {
        /// <summary>
        /// Text-only constructor. Call sites pass the delay as the sixth argument, so new Step(1,
        /// true, text, null, null, 0) has a delay of 0.
        /// </summary>
        public Step(int index, bool autoComplete = false, string localizedText = null, string replaceToken = null, string replaceValue = null, float delay = 0)
        {
            Type = StepType.Text;
            Index = index;
            AutoComplete = autoComplete;
            LocalizedText = localizedText;
            ReplaceToken = replaceToken;
            ReplaceValue = replaceValue;
            Delay = delay;
        }

        /// <summary>
        /// Hand-only constructor. The offsets and tap sizes are stored as given and later passed
        /// unchanged, in the same order, to ShowHandAnimation. Example: new Step(4, true,
        /// ConstructionPopupItem, LowLeft, -1, 0f, 0,0,-20,-130,420,520) sets Loops -1, Delay 0,
        /// XCorrectment 0, YCorrecment 0, tap-zone offsets -20 and -130, and tap size 420 by 520.
        /// </summary>
        public Step(int index, bool autocomplete, TransformType transformType, TutorialController.HandMoveDirection handMoveDirection, int loops, float delay = 0,
            float xCorrectment = 0, float yCorrectment = 0, float xCorrectmentTapZone = 0, float yCorrectmentTapZone = 0, float tapSizeX = TutorialController.DefaultTapZoneSizeX, float tapSizeY = TutorialController.DefaultTapZoneSizeY)
        {
            Type = StepType.Hand;
            Index = index;
            AutoComplete = autocomplete;
            TransformType = transformType;
            HandMoveDirection = handMoveDirection;
            Loops = loops;
            Delay = delay;
            XCorrectment = xCorrectment;
            YCorrecment = yCorrectment;
            XCorrrectmentTapZone = xCorrectmentTapZone;
            YCorrrectmentTapZone = yCorrectmentTapZone;
            TapSizeX = tapSizeX;
            TapSizeY = tapSizeY;
        }

        /// <summary>
        /// Text-and-hand constructor; it combines the two above. Example: shop_5 passes -1,
        /// 1,-370,290,0,0,1100. That gives Loops -1, Delay 1 second, XCorrectment -370, YCorrecment
        /// 290, tap-zone offsets 0 and 0, TapSizeX 1100 and the default TapSizeY.
        /// </summary>
        public Step(int index, bool autoComplete, string localizedText, string replaceToken, string replaceValue, TransformType transformType, TutorialController.HandMoveDirection handMoveDirection, int loops, float delay = 0,
            float xCorrectment = 0, float yCorrectment = 0, float xCorrectmentTapZone = 0, float yCorrectmentTapZone = 0, float tapSizeX = TutorialController.DefaultTapZoneSizeX, float tapSizeY = TutorialController.DefaultTapZoneSizeY)
        {
            Type = StepType.TextAndHand;
            Index = index;
            AutoComplete = autoComplete;
            LocalizedText = localizedText;
            ReplaceToken = replaceToken;
            ReplaceValue = replaceValue;
            TransformType = transformType;
            HandMoveDirection = handMoveDirection;
            Loops = loops;
            Delay = delay;
            XCorrectment = xCorrectment;
            YCorrecment = yCorrectment;
            XCorrrectmentTapZone = xCorrectmentTapZone;
            YCorrrectmentTapZone = yCorrectmentTapZone;
            TapSizeX = tapSizeX;
            TapSizeY = tapSizeY;
        }

        /// <summary>
        /// Set only by the constructor that was called. ExecuteTutorialStep switches on it.
        /// </summary>
        public StepType Type { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// When true, PlayStepForScenario records this step as pending so that
        /// AutocompletePendingScenario can save it later. Every step in InitScenarios passes true.
        /// </summary>
        public bool AutoComplete { get; set; }
        public string LocalizedText { get; set; }
        public string ReplaceToken { get; set; }
        public string ReplaceValue { get; set; }
        /// <summary>
        /// Only the hand constructors set this. Text-only steps keep the enum default, None.
        /// </summary>
        public TransformType TransformType { get; set; }
        public TutorialController.HandMoveDirection HandMoveDirection { get; set; }
        public int Loops { get; set; }
        public float Delay { get; set; }
        public float XCorrectment { get; set; }
        public float YCorrecment { get; set; }
        public float XCorrrectmentTapZone { get; set; }
        public float YCorrrectmentTapZone { get; set; }
        public float TapSizeX { get; set; }
        public float TapSizeY { get; set; }
    }

    /// <summary>
    /// The table of scenarios that InitScenarios builds. Lookups go through it by exact Type
    /// string.
    /// </summary>
    public List<Scenario> Scenarios;
    /// <summary>
    /// Keys of completed steps. UpdateTutorialsListFromServer replaces it with the server's list,
    /// and SetScenarioStepComplete appends to it.
    /// </summary>
    public List<string> savedTutorials = new List<string>();

    /// <summary>
    /// Holds the step that PlayStepForScenario last marked as pending. A value of 0 or an empty
    /// type means nothing is pending.
    /// </summary>
    private int autocompleteStep;
    private int nextAutocompleteStep;
    /// <summary>
    /// autocompleteType holds the type of the pending step. nextAutoCompleteType keeps the type of
    /// the step after the last autocompleted one until RemovePendingIds clears it.
    /// </summary>
    private string autocompleteType = string.Empty;
    private string nextAutoCompleteType = string.Empty;
    /// <summary>
    /// The last non-null list given to ShowTutorialStepsIfAvailable. Calls that pass null reuse it.
    /// </summary>
    private List<string> stepsInProgress;

    /// <summary>
    /// Writes every saved key on one error-level log line. Nothing is logged when the list is null
    /// or empty.
    /// </summary>
    public void ShowAllSavedTutorials()
    {
        if(savedTutorials == null || savedTutorials.Count == 0) return;

        string str = String.Empty;

        foreach (var str1 in savedTutorials)
        {
            // Each key is prefixed with " , ", so ["bank_1","bank_2"] logs as " , bank_1 ,
            // bank_2".
            str += " , " + str1;
        }
        
        Debug.LogError(str);
    }

    /// <summary>
    /// Builds the whole tutorial table with the player's name bound into the steps that use
    /// "{player_name}", then adopts the server's completed keys. Step indices have gaps, such as
    /// start_playing_ 1, 2, 4, 6, 7.
    /// </summary>
    public void InitScenarios(string userName, List<string> tutorialsListFromServer)
    {
        // The {social_media_name} values are read from TutorialController.Instance.ReplaceValue
        // now, at build time. If that value is empty, ExecuteTextTutorial fills it in again when
        // the step is shown. Gap indices, such as shop_4, are not in the table. They must be saved
        // through CompleteTutorialStepById before the next listed step passes the previous-index
        // check.
        Scenarios = new List<Scenario>
        {
            new Scenario("start_playing_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.start_game_tutorial_welcome, "{player_name}", userName, TransformType.UserMarketButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(2, true, ScriptLocalization.start_game_2_tutorial_welcome, null, null,
                    TransformType.EmptyGreenPoint, TutorialController.HandMoveDirection.LowLeft, -1, 0f, -205,-90,-185,-70),
                new Step(4, true, TransformType.ConstructionPopupItem, TutorialController.HandMoveDirection.LowLeft, -1, 0f,
                    0,0,-20,-130,420,520),
                new Step(6, true, TransformType.ConstructionInfoBuildButtonRt, TutorialController.HandMoveDirection.LowRight, -1, 0f,
                    0,0,0,0,530,185),
                new Step(7, true, ScriptLocalization.after_the_building_construction_is_finished_kelly_, null, null, TransformType.StoreBuilding,
                    TutorialController.HandMoveDirection.LowLeft, -1,0,100,-75,86,-169)
            }),
            new Scenario("shop_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.after_the_store_building_is_opened, null, null, 0),
                new Step(2, true, ScriptLocalization.message_box_is_shown,
                    null, null, TransformType.SwipeDown, TutorialController.HandMoveDirection.MiddleCenter, -1, 0f, 0,0,
                    0,0,3500,3500),
                new Step(3, true, ScriptLocalization.after_the_store_building_is_opened_2, null, null, TransformType.YourStoreProduct,
                    TutorialController.HandMoveDirection.LowLeft, -1,0.5f),
                new Step(5, true, ScriptLocalization.after_swiping_in_building, null, null, TransformType.MarginScroller,
                    TutorialController.HandMoveDirection.LowHorizontal, -1, 1,-370,290,0,0,1100),
                new Step(6, true, ScriptLocalization.message_is_shown_after_closing_collection_window, null, null, 0),
                new Step(7, true, ScriptLocalization.message_is_shown_2_after_closing_collection_window, null, null, 0),
                new Step(8, true, ScriptLocalization.message_is_shown_3_after_closing_collection_window, null, null, 0),
                new Step(9, true, ScriptLocalization.message_is_shown_after_closing_store_building, "{player_name}", userName, 0),
                new Step(10, true, ScriptLocalization.message_is_shown_2_after_closing_store_building, null, null,
                    TransformType.MissionButton, TutorialController.HandMoveDirection.LowRight, -1)
            }),
            new Scenario("bank_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.when_the_bank_building_is_opened_for_the_first_tim, null, null, 0),
                new Step(2, true, ScriptLocalization.when_the_bank_building_is_opened_2_for_the_first_t, null, null, 0),
                new Step(3, true, ScriptLocalization.when_the_bank_building_is_opened_3_for_the_first_t, null, null, 0)
            }),
            new Scenario("academy_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.when_the_academy_building_is_opened_for_the_first_, null, null, 0),
                new Step(2, true, ScriptLocalization.when_the_academy_building_is_opened_2_for_the_firs, null, null, 0),
                new Step(3, true, ScriptLocalization.when_the_academy_building_is_opened_3_for_the_firs, null, null, 0)
            }),
            new Scenario("trophy_room_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.when_the_trophyroom_building_is_opened_for_the_fir, null, null, 0),
                new Step(2, true, ScriptLocalization.when_the_trophyroom_building_is_opened_2_for_the_f, null, null, 0)
            }),
            new Scenario("your_profile_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.when_the_yourprofile_building_is_opened_for_the_fi, null, null, 0),
            }),
            new Scenario("analytics_center_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.when_the_analitycscenter_building_is_opened_for_th, null, null, 0),
                new Step(2, true, ScriptLocalization.when_the_analitycscenter_2_building_is_opened_for_, null, null, 0),
                new Step(3, true, ScriptLocalization.when_the_analitycscenter_3_building_is_opened_for_, null, null, 0)
            }),
            new Scenario("inbox_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.when_the_inbox_building_is_opened_for_the_first_ti, null, null, 0),
                new Step(2, true, ScriptLocalization.when_the_inbox_building_2_is_opened_for_the_first_, null, null, 0),
                new Step(3, true, ScriptLocalization.when_the_inbox_building_3_is_opened_for_the_first_, null, null, 0)
            }),
            new Scenario("template_designs_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.when_the_templatedesign_building_is_opened_for_the, null, null, 0),
                new Step(2, true, ScriptLocalization.when_the_templatedesign_building_2_is_opened_for_t, null, null, 0),
                new Step(3, true, ScriptLocalization.when_the_templatedesign_building_3_is_opened_for_t, null, null, 0),
                new Step(4, true, ScriptLocalization.when_the_templatedesign_building_4_is_opened_for_t, null, null, 0)
            }),
            new Scenario("facebook_park_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.when_the_facebookpart_building_is_opened_for_the_f_1, null, null, 0),
                new Step(2, true, ScriptLocalization.when_the_facebookpart_building_is_opened_for_the_f_2, null, null, 0),
                new Step(3, true, ScriptLocalization.when_the_facebookpart_building_is_opened_for_the_f_3, null, null, 0),
                new Step(4, true, TransformType.SocialMediaYesButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(6, true, TransformType.FacebookSelectPageOkButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(7, true, ScriptLocalization.popup_is_shown_after_facebookpark_is_successfully_, null, null, 0),
                new Step(8, true, TransformType.MarketingOptionsButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(10, true, TransformType.MarketingOptionsCollectionItem, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(12, true, TransformType.MarketingProductToShare, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(14, true, TransformType.PostToFacebookButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(15, true, ScriptLocalization.popup_is_shown_after_clicking_posttofacebook, null, null, 0),
            }),
            new Scenario("newsletter_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.when_the_newsletter_building_is_opened_for_the_fir, null, null, 0),
                new Step(2, true, ScriptLocalization.when_the_newsletter_building_is_opened_2_for_the_f, null, null, 0),
                new Step(3, true, ScriptLocalization.when_the_newsletter_building_is_opened_3_for_the_f, null, null, TransformType.ConnectToPhoneButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(4, true, TransformType.ConnectButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(6, true, ScriptLocalization.popup_is_shown_after_the_connect_to_phone_popup_wi, null, null, 
                    TransformType.SwipeDownToMesseges, TutorialController.HandMoveDirection.MiddleCenter, -1, 0.5f,0,0,0,0,3500,3500),
                new Step(7, true, TransformType.MessageTemplate, TutorialController.HandMoveDirection.LowLeft, -1, 1,
                    0,0,0,0,530,350),
                new Step(8, true, ScriptLocalization.popup_is_shown_after_clicking_the_template, null, null, 0),
                new Step(9, true, ScriptLocalization.popup_is_shown_2_after_clicking_the_template, null, null, 0),
                new Step(10, true, TransformType.NewsletterAddCollectionItem, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(12, true, TransformType.ListOfContactsButton, TutorialController.HandMoveDirection.LowLeft, -1,0,
                    0,0,0,0,744,166),
                new Step(14, true, TransformType.DoneSelectingContactsButton, TutorialController.HandMoveDirection.LowLeft, -1,0,0,0,0,0,420,139),
                new Step(15, true, TransformType.SendMessegeButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(16, true, ScriptLocalization.popup_is_shown_after_message_is_sent, null, null, 0),
                new Step(17, true, ScriptLocalization.popup_is_shown_2_after_message_is_sent, null, null, 0),
            }),
            new Scenario("sms_", new List<Step>()
            {
                new Step(1, true, ScriptLocalization.when_text_messages_building_is_opened_first_time, null, null, 0),
                new Step(2, true, ScriptLocalization.when_text_messages_building_is_opened_first_time_2, null, null, 0),
                new Step(3, true, ScriptLocalization.when_text_messages_building_is_opened_first_time_3, null, null, TransformType.ConnectToPhoneButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(4, true, TransformType.ConnectButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(6, true, ScriptLocalization.after_connect_phone_tutorial, null, null, 
                    TransformType.SwipeDownToMesseges, TutorialController.HandMoveDirection.MiddleCenter, -1, 0.5f,0,0,0,0,3500,3500),
                new Step(7, true, TransformType.MessageTemplateSms, TutorialController.HandMoveDirection.LowLeft, -1, 1,
                    0,0,0,0,530,350),
                new Step(8, true, ScriptLocalization.after_clicking_the_template, null, null, 0),
                new Step(9, true, ScriptLocalization.after_clicking_the_template_2, null, null, 0),
                new Step(10, true, TransformType.SmsListOfContactsButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(12, true, TransformType.DoneSelectingContactsButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(13, true, TransformType.SmsSendButton, TutorialController.HandMoveDirection.LowLeft, -1, 0,
                    0,0,0,0,420,139),
                new Step(14, true, ScriptLocalization.after_message_is_sent, null, null, 0),
                new Step(15, true, ScriptLocalization.after_message_is_sent_2, null, null, 0)
            }),
            new Scenario("socialmedia_api_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.when_social_media_api_tower_tutorialnotnative_is_o, "{social_media_name}", TutorialController.Instance.ReplaceValue, 0),
                new Step(2, true, ScriptLocalization.when_social_media_api_tower_tutorialnotnativel_2_i, "{social_media_name}", TutorialController.Instance.ReplaceValue, 0),
                new Step(3, true, TransformType.SocialMediaYesButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(5, true, ScriptLocalization.popup_is_shown_after_the_tower_is_successfully_bui_1, null, null, 0),
                new Step(6, true, TransformType.MarketingOptionsButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(8, true, TransformType.MarketingOptionsCollectionItem, TutorialController.HandMoveDirection.LowLeft, -1,0.5f),
                new Step(10, true, TransformType.MarketingProductToShare, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(11, true, ScriptLocalization.after_clicking_post_api_tower_notnative, "{social_media_name}", TutorialController.Instance.ReplaceValue, 0)
            }),

            new Scenario("socialmedia_not_api_", new List<Step>
            {
                new Step(1, true, ScriptLocalization.when_social_media_api_tower_tutorialnotnative_is_o, "{social_media_name}", TutorialController.Instance.ReplaceValue, 0),
                new Step(2, true, ScriptLocalization.when_social_media_api_tower_tutorialnotnativel_2_i, "{social_media_name}", TutorialController.Instance.ReplaceValue, 0),
                new Step(3, true, TransformType.SocialMediaYesButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(5, true, ScriptLocalization.popup_is_shown_after_the_tower_is_successfully_bui_1, null, null, 0),
                new Step(6, true, TransformType.MarketingOptionsButton, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(8, true, TransformType.MarketingOptionsCollectionItem, TutorialController.HandMoveDirection.LowLeft, -1,0.5f),
                new Step(10, true, TransformType.MarketingProductToShare, TutorialController.HandMoveDirection.LowLeft, -1),
                new Step(11, true, ScriptLocalization.popup_is_shown_after_user_choose_product_to_share_, null, null, 0),
                new Step(12, true, ScriptLocalization.after_clicking_post_api_tower_notnative, "{social_media_name}", TutorialController.Instance.ReplaceValue, 0)
            }),
        };

        // Runs last so that the saved keys match the table that was just built.
        UpdateTutorialsListFromServer(tutorialsListFromServer);
    }

    /// <summary>
    /// Replaces the completed-key list with the server's list.
    /// </summary>
    public void UpdateTutorialsListFromServer(List<string> tutorialListFromServer)
    {
        // The list is kept by reference, not copied, so keys added later by
        // SetScenarioStepComplete also show up in the caller's list.
        savedTutorials = tutorialListFromServer;
    }

    /// <summary>
    /// Finds the scenario whose Type equals type and the step whose Index equals step. It records
    /// that step as pending autocompletion and starts it through the delay coroutine. It returns
    /// false when Scenarios is null or no scenario or step matches, and true once the step is
    /// scheduled.
    /// </summary>
    public bool PlayStepForScenario(string type, int step)
    {
        Scenario scenario = null;

        // For the sms_ and newsletter_ scenarios, step 2 may be replaced by a jump ahead in the
        // same scenario.
        if (type == "sms_" || type == "newsletter_")
        {
            if (step == 2)
            {
                // The jump happens only when at least one device contact has isUnsubscribed set to
                // false. Otherwise step 2 plays as listed.
                var result = UserData.Instance.DeviceContacts.Where(item => item.isUnsubscribed == false).ToList();

                if (result.Count > 0)
                {
                    // Saves type+"2" through type+"5". CompleteTutorialStepById needs the index
                    // before each key saved, so going in ascending order lets 3, 4 and 5 each find
                    // the one just saved, provided type+"1" is already saved.
                    for (int i = 2; i < 6; i++)
                    {
                        CompleteTutorialStepById(type + i.ToString());
                    }

                    // Play continues at step 6, the SwipeDownToMesseges step. The connect-phone
                    // hand steps 3 and 4 are skipped, and step 6 is what gets recorded as pending.
                    step = 6;

                    TutorialController.Instance.DebugLogError("ZAMENILI");
                }
                else
                {
                    TutorialController.Instance.DebugLogError("NE_ZAMENYALI");
                }
            }
        }

        if (Scenarios == null)
            return false;

        // First match wins. Types are compared exactly, so "shop" without the underscore matches
        // nothing.
        foreach (var scenario1 in Scenarios)
        {
            if (scenario1.Type == type)
            {
                scenario = scenario1;
                break;
            }
        }

        if (scenario == null)
            return false;

        Step currentStep = null;

        // Matches on the Index value, not the list position. For shop_, step 5 is the fourth
        // entry.
        foreach (var step1 in scenario.Steps)
        {
            if (step == step1.Index)
            {
                currentStep = step1;
                break;
            }
        }

        if (currentStep == null)
            return false;

        // The pending step is overwritten by each new play. Only the most recent one can be
        // autocompleted.
        if (currentStep.AutoComplete)
        {
            autocompleteType = type;
            autocompleteStep = step;
        }

        // Any delay under 0.01 seconds, including the 0 most steps are built with, is raised to
        // 0.1 on the stored Step. Because of that, the test below always takes the coroutine
        // branch.
        if (currentStep.Delay < 0.01f)
            currentStep.Delay = 0.1f;

        // With the raise above, every step runs through WaitDelayAndExecuteTutorial and appears at
        // least 0.1 seconds later.
        if (currentStep.Delay < 0.01f)
            ExecuteTutorialStep(scenario, currentStep);
        else
            StartCoroutine(WaitDelayAndExecuteTutorial(scenario, currentStep));

        return true;
    }

    /// <summary>
    /// Moves some scroll views before waiting, so the target item is in place when the hand is
    /// shown after the delay. It then runs the step.
    /// </summary>
    IEnumerator WaitDelayAndExecuteTutorial(Scenario scenario, Step step)
    {
        // shop_3 centres the store scroller before the YourStoreProduct hand is placed. shop_7
        // scrolls it to the bottom. Nothing happens if no StoreBuildingPopup exists.
        if (scenario.Type == "shop_")
        {
            if (step.Index == 3)
            {
                var storeBuildingPopup = FindObjectOfType<StoreBuildingPopup>();
                if (storeBuildingPopup != null)
                {
                    storeBuildingPopup.SetScrollerToMiddle();
                }
            }

            if (step.Index == 7)
            {
                var storeBuildingPopup = FindObjectOfType<StoreBuildingPopup>();
                if (storeBuildingPopup != null)
                {
                    storeBuildingPopup.SetScrollerToBottom();
                }
            }
        }

        // Step 7 of newsletter_ and sms_ points at a message template, so the list is scrolled
        // down first through NewsletterSmsPopup.Instance.
        if (scenario.Type == "newsletter_" || scenario.Type == "sms_")
        {
            if (step.Index == 7)
            {
                NewsletterSmsPopup.Instance.SetScrollerDown();
            }
        }

        // Waits in scaled game time, as WaitForSeconds does in Unity.
        yield return new WaitForSeconds(step.Delay);

        // The stored delay is cleared. A later replay of the same step therefore waits the
        // 0.1-second minimum: shop_5 waits 1 second the first time and 0.1 seconds after that.
        step.Delay = 0;
        ExecuteTutorialStep(scenario, step);
    }

    /// <summary>
    /// Saves the step that PlayStepForScenario marked as pending and remembers the index after it
    /// for GetNextCompleteStep. The pending pair is then cleared, so a second call does nothing.
    /// </summary>
    public void AutocompletePendingScenario()
    {
        // Returns early when nothing is pending, for example before any step has played or after a
        // previous call.
        if (string.IsNullOrEmpty(autocompleteType) || autocompleteStep == 0)
        {
            return;
        }
        
        CompleteTutorialStepById(autocompleteType + autocompleteStep.ToString());
        // The next index is plain arithmetic. After "shop_3" is autocompleted, GetNextCompleteStep
        // returns "shop_4", even though shop_ has no step 4.
        nextAutoCompleteType = autocompleteType;
        nextAutocompleteStep = autocompleteStep + 1;
        autocompleteType = string.Empty;
        autocompleteStep = 0;
    }

    /// <summary>
    /// Clears only the "next" pair. A step that is still pending is kept.
    /// </summary>
    public void RemovePendingIds()
    {
        nextAutoCompleteType = string.Empty;
        nextAutocompleteStep = 0;
    }

    /// <summary>
    /// Publishes the scenario to TutorialController and shows the step's text, hand or both. For
    /// two shop_ steps it also closes the popup that is on screen.
    /// </summary>
    private void ExecuteTutorialStep(Scenario scenario, Step step)
    {
        // Set before anything is shown, so the controller can read the running scenario while the
        // step is displayed.
        TutorialController.Instance.LastExecutedScenario = scenario;
        // On tablets, shop_5 moves its hand 80 units right. The change is written into the stored
        // Step, so each run adds another 80 until InitScenarios rebuilds the table.
        if (scenario.Type == "shop_" && step.Index == 5 && AspectRatioDetector.IsTablet())
        {
            step.XCorrectment += 80f;
        }
        // The bool argument is true only when the step has a single part. For TextAndHand steps,
        // both calls receive false.
        switch (step.Type)
        {
            case StepType.Text:
                ExecuteTextTutorial(step, true);
                break;
            case StepType.Hand:
                ExecuteHandAnimationStep(step, true);
                break;
            case StepType.TextAndHand:
                ExecuteTextTutorial(step, false);
                ExecuteHandAnimationStep(step, false);
                break;
        }

  
        // Runs after the tutorial is shown. shop_6 closes the store's stuff list popup and shop_10
        // closes the store popup, each only if that popup is found.
        if (scenario.Type == "shop_")
        {
            if (step.Index == 6)
            {
                StoreBuildingStuffListPopup storeBuilding = FindObjectOfType<StoreBuildingStuffListPopup>();
                if (storeBuilding == null)
                    return;
                // The popup is found but not passed in; ScreenController closes whichever popup is
                // current.
                ScreenController.Instance.HideCurrentPopup(true);
            }

            if (step.Index == 10)
            {
                StoreBuildingPopup storeBuilding = FindObjectOfType<StoreBuildingPopup>();
                if (storeBuilding == null)
                    return;
                ScreenController.Instance.HideCurrentPopup(true);
            }
        }
    }

    /// <summary>
    /// Builds the shown text from LocalizedText, replacing the token when one applies. justText is
    /// passed through to ShowStaticKellyTutorial.
    /// </summary>
    private void ExecuteTextTutorial(Step step, bool justText = false )
    {
        var text = step.LocalizedText;
        
        // A missing value falls back to TutorialController's current ReplaceValue. The fallback is
        // stored on the Step, so later runs keep it even if the controller's value changes.
        if(string.IsNullOrEmpty(step.ReplaceValue))
            step.ReplaceValue = TutorialController.Instance.ReplaceValue;

        // Every occurrence of the token is replaced. Example: "Hi {player_name}" with ReplaceValue
        // "Sam" becomes "Hi Sam". Without a token, or when the text lacks it, the text is shown
        // unchanged.
        if (step.ReplaceToken != null && step.ReplaceValue != null && step.LocalizedText.Contains(step.ReplaceToken))
            text = step.LocalizedText.Replace(step.ReplaceToken, step.ReplaceValue);

        TutorialController.Instance.ShowStaticKellyTutorial(text, justText);
    }

    /// <summary>
    /// Resolves the target RectTransform and shows the hand animation on it. For map targets, the
    /// map camera moves to the target first.
    /// </summary>
    private void ExecuteHandAnimationStep(Step step, bool onlyHandAnimation)
    {
        RectTransform rt = GetRtForType(step.TransformType);

        // The map targets EmptyGreenPoint and StoreBuilding first move the map to the transform.
        // The hand appears only in the move's completion callback, so it is placed at the target's
        // final screen position.
        if (step.TransformType == TransformType.EmptyGreenPoint || step.TransformType == TransformType.StoreBuilding)
        {
            // Input is set active while the map moves and set inactive in the callback, just
            // before the hand appears.
            TutorialController.Instance.InputSetActive(true);
            MapInputCotroller.Instance.MoveScreenToTransform(rt).onComplete += () =>
            {
                TutorialController.Instance.InputSetActive(false);
                TutorialController.Instance.ShowHandAnimation(rt, step.HandMoveDirection,
                    step.Loops, onlyHandAnimation, step.XCorrectment
                    , step.YCorrecment, step.XCorrrectmentTapZone, step.YCorrrectmentTapZone, step.TapSizeX, step.TapSizeY);
            };
        }
        else
        {
            // On iPhone X, the MarginScroller hand moves 35 units down. As with the tablet shift,
            // this is written into the stored Step and builds up with each run.
            if (step.TransformType == TransformType.MarginScroller && AspectRatioDetector.IsIphoneX())
            {
                step.YCorrecment -= 35;
            }
            // rt can be null here for SwipeDown-style steps or when GetRtForType finds no target.
            // It is passed on as it is.
            TutorialController.Instance.ShowHandAnimation(rt, step.HandMoveDirection,
            step.Loops, onlyHandAnimation, step.XCorrectment
                , step.YCorrecment, step.XCorrrectmentTapZone, step.YCorrrectmentTapZone, step.TapSizeX, step.TapSizeY);
        }
    }

    /// <summary>
    /// Builds the key the same way the scenarios do: ("shop_", 3) checks "shop_3".
    /// </summary>
    public bool IsScenarioStepComplete(string type, int step)
    {
        var id = type + step.ToString();
        return savedTutorials.Contains(id);
    }

    /// <summary>
    /// Saves a step once. A key already in the list is neither sent nor added again.
    /// </summary>
    public void SetScenarioStepComplete(string type, int step)
    {
        if (IsScenarioStepComplete(type, step))
            return;

        // The server request is asynchronous, and the key is added locally right away. Local
        // checks therefore see the step as complete before, and whether or not, the server
        // answers.
        SaveTutorialStep(type + step.ToString());
        savedTutorials.Add(type + step.ToString());
    }

    /// <summary>
    /// Sends and records the key string exactly as given. It does not parse the key or check the
    /// scenario table.
    /// </summary>
    public void SetScenarioStepComplete(string step)
    {
        
        SaveTutorialStep(step);
        savedTutorials.Add(step);
        
    }

    /// <summary>
    /// POSTs the completed key to the tutorials endpoint with the default authorisation headers.
    /// </summary>
    public void SaveTutorialStep(string tutorial)
    {
        // The body is a JSON object holding tutorial_key, encoded as UTF-8 bytes.
        string json = JsonConvert.SerializeObject(new SetTutorialRequest()
        {
            tutorial_key = tutorial
        });

        // UniRx's ObservableWWW sends the request once it is subscribed. Successes go to
        // SetResponse, and errors go to the shared response handler.
        ObservableWWW.Post(URLHelper.PostTutorialsUrl(), new System.Text.UTF8Encoding().GetBytes(json),
            URLHelper.GetDefaultAuthoriazationHeadersPost()).Subscribe(x => { SetResponse(x); }, ex => { RestController.Instance.responseHandler.BaseResponseError(ex as WWWErrorException); });
    }

    private void SetResponse(string resp)
    {
        
    }

    /// <summary>
    /// Tries each key in order and stops at the first one ShowTutorialStepIfAvailable plays. At
    /// most one step starts per call.
    /// </summary>
    public void ShowTutorialStepsIfAvailable(List<string> stepsToShow)
    {
        // Passing null retries the previous list instead of clearing it.
        if (stepsToShow != null)
        {
            stepsInProgress = stepsToShow;
        }

        // With no list ever given, the loop runs over an empty list and does nothing. Example:
        // with ["bank_1","bank_2"] and bank_1 already saved, bank_1 is skipped and bank_2 is
        // tried.
        foreach (var s in stepsInProgress ?? new List<string>())
        {
            bool played = ShowTutorialStepIfAvailable(s);
            if (played)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Returns the RectTransform the hand should point at. For most types it also sets
    /// TutorialController's ExecutionAction to the matching click handler of the object it found.
    /// </summary>
    public RectTransform GetRtForType(TransformType transformType)
    {
        RectTransform rt = null;

        TutorialController.Instance.DebugLogError("get rt for type " + transformType);
        
        // Cases that return or break early with null leave ExecutionAction unchanged, so the
        // controller keeps whatever action it had before. The same is true for
        // ConstructionInfoBuildButtonRt, MarginScroller, ConnectButton and the swipe types.
        switch (transformType)
        {
            case TransformType.UserMarketButton:
                rt = TutorialController.Instance.GetUserMarketButton();
                // The lambdas below capture the component found now. The action runs later on that
                // same object.
                if (rt == null) return null;
                TutorialController.Instance.ExecutionAction = () => { MapScreen.Instance.OnShopClick(); };
                break;

            case TransformType.EmptyGreenPoint:
                rt = TutorialController.Instance.GetAnyBuildPoint();
                if (rt == null) return null;
                MapBuildingInputCotroller buildingPoints = rt.GetComponent<MapBuildingInputCotroller>();
                TutorialController.Instance.ExecutionAction = () => { buildingPoints.OnEmtyPointClick(); };
                break;

            case TransformType.ConstructionPopupItem:
                rt = TutorialController.Instance.GetConstructionPopupItemRt();
                if (rt == null) return null;
                ConstructionBuildingItem constructionBuildingItem = rt.GetComponent<ConstructionBuildingItem>();
                TutorialController.Instance.ExecutionAction = () => { constructionBuildingItem.OnItemClick(); };
                break;

            // Only the transform is resolved here; no ExecutionAction is set.
            case TransformType.ConstructionInfoBuildButtonRt:
                rt = TutorialController.Instance.GetConstructionInfoBuildButtonRt();
                break;

            case TransformType.StoreBuilding:
                rt = TutorialController.Instance.GetShopBuildingRt();
                if (rt == null) return null;
                CityBuilding cityBuilding = rt.GetComponent<CityBuilding>();
                TutorialController.Instance.ExecutionAction = () => { cityBuilding.OnBuildingClick(); };
                break;

            case TransformType.YourStoreProduct:
                rt = TutorialController.Instance.GetYourStoreProductRt();
                if (rt == null) return null;
                StoreProductItem sp = rt.GetComponent<StoreProductItem>();
                TutorialController.Instance.ExecutionAction = () => { sp.OnItemClick(); };
                break;

            case TransformType.MarginScroller:
                rt = TutorialController.Instance.GetMarginSliderRt();
                break;

            case TransformType.MissionButton:
                rt = TutorialController.Instance.GetMissionButtonRt();

                if (rt == null) return null;

                TutorialController.Instance.ExecutionAction = () => { MapScreen.Instance.OnMissionsClick(); };
                break;

            // Swipe steps have no target transform. ShowHandAnimation receives null, and in the
            // shown steps they use a large 3500 by 3500 tap zone.
            case TransformType.SwipeDown:
                rt = null;
                break;

            // The action is bound to NewsletterSmsPopup.Instance when this runs. It serves both
            // the newsletter_ and sms_ scenarios.
            case TransformType.ConnectToPhoneButton:
                rt = TutorialController.Instance.GetConnectToPhoneRt();
                TutorialController.Instance.ExecutionAction = NewsletterSmsPopup.Instance.ConnectToPanelOnPhoneClick;

                break;

            case TransformType.ConnectButton:
                rt = TutorialController.Instance.GetConnectButton();

                break;

            // Takes the first NewsletterMarketingMessageItem that FindObjectOfType returns and
            // uses it as the target template.
            case TransformType.MessageTemplate:
                NewsletterMarketingMessageItem nmmi = FindObjectOfType<NewsletterMarketingMessageItem>();
                rt = nmmi.GetComponent<RectTransform>();
                TutorialController.Instance.ExecutionAction = nmmi.OnItemClick;

                break;

            case TransformType.SwipeDownToMesseges:
                rt = null;

                break;

            case TransformType.NewsletterAddCollectionItem:
                NewsletterAddCollectionPopup nacp = FindObjectOfType<NewsletterAddCollectionPopup>();

                // The newsletter and SMS cases break with a null rt when their popup or item is
                // missing. The method then returns null, as the early-return cases do.
                if (nacp == null)
                {
                    rt = null;
                    break;
                }

                NewsletterCollectionItem nci = nacp.GetAddCollectionListPanelFirstElement();

                if (nci == null)
                {
                    rt = null;
                    break;
                }

                rt = nci.GetComponent<RectTransform>();
                TutorialController.Instance.ExecutionAction = nci.OnItemClick;
                break;

            case TransformType.ListOfContactsButton:
                NewsletterAddCollectionPopup nacp2 = FindObjectOfType<NewsletterAddCollectionPopup>();

                if (nacp2 == null)
                {
                    rt = null;
                    break;
                }

                rt = nacp2.GetListOfContactsButtonRt();
                TutorialController.Instance.ExecutionAction = nacp2.ListOfContactsClick;
                break;

            case TransformType.DoneSelectingContactsButton:
                NewsletterAddRecipientsPopup narp = FindObjectOfType<NewsletterAddRecipientsPopup>();

                if (narp == null)
                {
                    rt = null;
                    break;
                }

                // The target and the action both come from the same selected-recipients panel,
                // fetched twice.
                rt = narp.GetAddRecipientsSelectedPanel().GetSendButtonRt();
                TutorialController.Instance.ExecutionAction = narp.GetAddRecipientsSelectedPanel().OnDoneClick;
                break;

            case TransformType.SendMessegeButton:
                NewsletterNewCampaignCreatedPanel newsletterNewCampaignCreatedPanel =
                    FindObjectOfType<NewsletterNewCampaignCreatedPanel>();

                if (newsletterNewCampaignCreatedPanel == null)
                {
                    rt = null;
                    break;
                }

                rt = newsletterNewCampaignCreatedPanel.GetSendButtonRt();
                TutorialController.Instance.ExecutionAction = newsletterNewCampaignCreatedPanel.OnSendMessageClick;
                break;

            case TransformType.MessageTemplateSms:
                SmsMarketingMessageItem smmi = FindObjectOfType<SmsMarketingMessageItem>();
                rt = smmi.GetComponent<RectTransform>();
                TutorialController.Instance.ExecutionAction = smmi.OnItemClick;
                break;

            case TransformType.SmsListOfContactsButton:
                SmsCreateCampaignPopup smscamt = FindObjectOfType<SmsCreateCampaignPopup>();

                if (smscamt == null)
                {
                    rt = null;
                    break;
                }

                rt = smscamt.GetSmsNewCampaignCreatedPanel().GetListOfContactsButtonRt();
                TutorialController.Instance.ExecutionAction = smscamt.GetSmsNewCampaignCreatedPanel().OnListOfContactsClick;
                break;

            case TransformType.SmsSendButton:
                SmsCreateCampaignPopup smscamt2 = FindObjectOfType<SmsCreateCampaignPopup>();
                if (smscamt2 == null)
                {
                    rt = null;
                    break;
                }

                rt = smscamt2.GetSmsNewCampaignCreatedPanel().GetSendTextMessegesButtonRt();
                TutorialController.Instance.ExecutionAction = smscamt2.GetSmsNewCampaignCreatedPanel().OnSendMessageClick;
                break;

            case TransformType.SocialMediaYesButton:
                SocialMediaBuldingPopup socialMediaBuldingPopup = FindObjectOfType<SocialMediaBuldingPopup>();
                if (socialMediaBuldingPopup == null)
                    return null;
                rt = socialMediaBuldingPopup.GetYesButtonRt();
                TutorialController.Instance.ExecutionAction = socialMediaBuldingPopup.OnYesClick;
                break;

            case TransformType.MarketingOptionsButton:
                SocialMediaBuldingPopup socialMediaBuldingPopup2 = FindObjectOfType<SocialMediaBuldingPopup>();
                if (socialMediaBuldingPopup2 == null)
                    return null;
                rt = socialMediaBuldingPopup2.GetMarketingOptionsButtonRt();
                TutorialController.Instance.ExecutionAction = socialMediaBuldingPopup2.OnMarketingActionsClick;
                break;

            case TransformType.MarketingOptionsCollectionItem:
                MarketingActionsPopup marketingActionsPopup = FindObjectOfType<MarketingActionsPopup>();

                // Each link in the chain, from popup to scroll rect to first item, returns null on
                // its own when it is missing.
                if (marketingActionsPopup == null) return null;

                MarketingProductScrollRect scrollRect = marketingActionsPopup.productScrollRect;

                if (scrollRect == null) return null;

                MarketingProductItem pi = scrollRect.GetFirstItem();

                if (pi == null) return null;

                rt = pi.GetComponent<RectTransform>();
                TutorialController.Instance.ExecutionAction = pi.OnItemClick;
                break;

            // Uses the singleton's first item and the action the singleton has prepared for it.
            // Both must be set, or null is returned.
            case TransformType.MarketingProductToShare:
                if (MarketingActionsStuffPopup.Instance == null) return null;
                if (MarketingActionsStuffPopup.Instance.firstItemRt == null) return null;
                rt = MarketingActionsStuffPopup.Instance.firstItemRt;
                TutorialController.Instance.ExecutionAction = MarketingActionsStuffPopup.Instance.FirstItemExecutionAction;
                break;

            case TransformType.FacebookSelectPageOkButton:
                FacebookChoosePagePopup facebookChoosePagePopup = FindObjectOfType<FacebookChoosePagePopup>();

                if (facebookChoosePagePopup == null) return null;

                rt = facebookChoosePagePopup.GetConfirmButton();
                TutorialController.Instance.ExecutionAction = facebookChoosePagePopup.OnChoosePageClick;
                break;

            case TransformType.PostToFacebookButton:
                FacebookSharePopup facebookSharePopup = FindObjectOfType<FacebookSharePopup>();

                if (facebookSharePopup == null) return null;

                rt = facebookSharePopup.GetPostButtonRt();
                TutorialController.Instance.ExecutionAction = facebookSharePopup.OnPostClick;
                break;
        }

        // Null when no case matched, for example for None.
        return rt;
    }

    /// <summary>
    /// Plays the step named by id when it is not yet saved, parses to an index above 0, and its
    /// previous index is saved or is 0. It returns true whenever these checks pass.
    /// </summary>
    public bool ShowTutorialStepIfAvailable(string id)
    {
        TutorialController.Instance.DebugLogError("show tutor step if availabe :  " + id);
        // Saved steps never replay through this path.
        if (savedTutorials.Contains(id))
        {
            TutorialController.Instance.DebugLogError("savedTutorials.Contains(id) so false");
            return false;
        }

        var step = GetTutorialStep(id);
        // An id without a number after its last underscore parses to 0 and is rejected.
        if (step == 0)
        {
            TutorialController.Instance.DebugLogError("step == 0 so false");
            return false;
        }

        var stringId = GetTutorialId(id);
        // Example: "newsletter_6" needs "newsletter_5" saved. For "bank_1", step - 1 is 0, so a
        // first step needs no predecessor.
        if (!savedTutorials.Contains(stringId + (step - 1).ToString()) && step - 1 > 0)
        {
            TutorialController.Instance.DebugLogError("!savedTutorials.Contains(stringId + (step - 1).ToString()) && (step - 1) > 0 so false");
            return false;
        }

        // The result of PlayStepForScenario is not used, so the method reports true even when no
        // scenario or step matches.
        PlayStepForScenario(stringId, step);
        return true;
    }

    /// <summary>
    /// Concatenates the remembered type and index. After RemovePendingIds it returns "0", because
    /// an empty type is followed by index 0.
    /// </summary>
    public string GetNextCompleteStep()
    {
        return nextAutoCompleteType + nextAutocompleteStep.ToString();
    }

    /// <summary>
    /// Marks id complete under the same rules as ShowTutorialStepIfAvailable: not already saved, a
    /// positive index, and the previous index saved unless it is 0. It does not check the scenario
    /// table, so gap indices can be saved.
    /// </summary>
    public void CompleteTutorialStepById(string id)
    {
        TutorialController.Instance.DebugLogError("complete tutor step by id " + id);
        if (savedTutorials.Contains(id))
        {
            TutorialController.Instance.DebugLogError("savedTutorials.Contains(id) so return");
            return;
        }

        var step = GetTutorialStep(id);
        if (step == 0)
        {
            TutorialController.Instance.DebugLogError("step == 0 so return");
            return;
        }
        var stringId = GetTutorialId(id);
        // Example: "shop_4" is saved only when "shop_3" is, which lets the listed shop_5 pass this
        // check afterwards.
        if (!savedTutorials.Contains(stringId + (step - 1).ToString()) && step - 1 > 0)
        {
            TutorialController.Instance.DebugLogError("!savedTutorials.Contains(stringId + (step - 1).ToString()) && (step - 1) > 0 so return");
            return;
        }
        // Goes through the duplicate-safe overload, which sends the key to the server and records
        // it locally.
        SetScenarioStepComplete(stringId, step);
    }

    /// <summary>
    /// Returns the number after the last underscore. "trophy_room_2" gives 2. Text that is not a
    /// number, or an id with no underscore, fails TryParse and gives 0.
    /// </summary>
    private int GetTutorialStep(string id)
    {
        // With no underscore, LastIndexOf returns -1, so the substring starts at 0 and takes the
        // whole id.
        var step = id.Substring(id.LastIndexOf('_') + 1);
        var result = 0;

        int.TryParse(step, out result);

        return result;
    }

    /// <summary>
    /// Returns everything up to and including the last underscore, so the trailing underscore the
    /// scenario Types use is kept. "trophy_room_2" gives "trophy_room_".
    /// </summary>
    private string GetTutorialId(string id)
    {
        var lastIndexOf = id.LastIndexOf('_');
        // With no underscore, lastIndexOf + 1 is 0, so the result is an empty string.
        var result = id.Substring(0, lastIndexOf+1);

        return result;
    }

    /// <summary>
    /// Checks an exact key string, with no parsing.
    /// </summary>
    public bool IsTutorialStepComplete(string id)
    {
        return savedTutorials.Contains(id);
    }

    /// <summary>
    /// Returns one list of keys per scenario, in table order. For example, the first is
    /// start_playing_1, 2, 4, 6 and 7. It returns null rather than an empty list when no scenarios
    /// exist.
    /// </summary>
    public List<List<string>> GetAllTutorialKeys()
    {
        if (Scenarios == null || Scenarios.Count == 0) return null;

        List<List<string>> tutorials = new List<List<string>>();

        foreach (var scenario in Scenarios)
        {
            List<string> scenarioStringList = new List<string>();

            foreach (var Step in scenario.Steps)
            {
                // Keys are built exactly as the completion checks build them, so they can be
                // compared with savedTutorials directly.
                scenarioStringList.Add(scenario.Type + Step.Index);
            }

            tutorials.Add(scenarioStringList);
        }

        return tutorials;
    }

    /// <summary>
    /// Lists the keys of one scenario. The result is empty when Scenarios is null or no Type equals
    /// id.
    /// </summary>
    public List<string> GetAllStepsForScenarioId(string id)
    {
        List<string> list = new List<string>();

        if (Scenarios == null) return list;

        foreach (var scenario in Scenarios)
        {
            // The id must include the trailing underscore, for example "sms_". All scenarios with
            // that Type add their keys.
            if (scenario.Type == id)
            {
                foreach (var Step in scenario.Steps)
                {
                    list.Add(scenario.Type + Step.Index);
                }
            }
        }

        return list;
    }
}
