/*
 * Shows the 3D bar chart from GraphChart3DController when the popup starts, and hides that chart
 * before closing the popup.
 */
using UnityEngine;

public class AnalyticCenter3DPopup : BasePopup
{

    public override void OnStartPopup(Bundle bundle)
    {

        base.OnStartPopup(bundle);

        GraphChart3DController.Instance.ShowBarChart();

    }


    public void OnCloseClick()
    {
    
        GraphChart3DController.Instance.HideBarChart();
        ScreenController.Instance.HideCurrentPopup(true);      
    
    }

}
