/*
 * Opens the trophy room. The bundle's JSON achievements response is deserialized, sorted with
 * earned trophies first, and handed to the scroll rect, which then downloads icons and builds the
 * grid. The trophy-room tutorial is shown once the open animation finishes.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrophyRoomPopup : BasePopup
{
    public AchivementsScrollRect achivementScrollRect;
    private List<GetAchivementsResponse.Achievement> achivementList;

    public override void OnStartPopup(Bundle bundle)
    {
        if(bundle!=null)
        {
            if (bundle.IsContainKey("trophy_room_achivements_bundle_key"))
            {
                GetAchivementsResponse response = JsonConvert.DeserializeObject<GetAchivementsResponse>(bundle.GetValueStr("trophy_room_achivements_bundle_key"));
                achivementList = response.data.achievements;

                // Sorting by is_achieved in descending order puts value 1 before 0.
                // OrderByDescending is stable, so server order is kept within each group.
                achivementList = achivementList.OrderByDescending(o => o.is_achieved).ToList();

                achivementScrollRect.Init(achivementList);                
                // The grid starts inactive in the popup; enabling it starts the image downloads.
                achivementScrollRect.gameObject.SetActive(true);
            }
        }

        base.OnStartPopup(bundle);
    }

    public override void OnOpenAnimationEnd()
    {
        base.OnOpenAnimationEnd();
        TutorialController.Instance.ShowTutorialById("trophy_room_");
    }

    public void OnClosePopup()
    {
        ScreenController.Instance.HideCurrentPopup();
    }

}
