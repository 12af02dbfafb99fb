/*
 * Fills a row of tower previews for a social upgrade screen. Each sprite is loaded from Resources
 * by its path and passed, with the options and follower count, to the matching TowerLevel, and the
 * title depends on whether level is zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreviewUpgradeBuildingWidget : MonoBehaviour
{
	public List<TowerLevel> previewTowerList;
    public Text             titleText;

	public PreviewUpgradeBuildingWidget()
	{}

    public enum LevelPreviewState
    {
        LOCKED,
        PASSED,
        LOCKED_NEXT
    }

    public void SetTowerLevelList(List<BaseRefBookResponse.SocialUpgradeLevel> optionList, List<String> pathList, int level, int followers)
    {
        UpdateTitleByLevel(level);
        
        // The loop runs over pathList, so previewTowerList must have at least as many entries or
        // the indexing throws.
        for (int i = 0; i < pathList.Count; i++)
        {
            string path  = pathList[i];
            Sprite sprite = Resources.Load<Sprite>(path);
            previewTowerList[i].SetData(optionList, sprite, IsLevelLocked(level, i), IsTowerHasDescription(level, i), followers);
        }
    }

    public void UpdateTitleByLevel(int level)
    {
        if (level == 0)
        {
            titleText.text = I2.Loc.ScriptLocalization.title_social_media_connect_to_the_social_media_to_;
        }
        else
        {
            titleText.text = I2.Loc.ScriptLocalization.title_social_media_for_the_next_floor_you_need;
        }
    }

    public void SetTitleText(string title)
    {
        titleText.text = title;
    }

    private bool IsLevelLocked(int level, int tower)
    {
        // For example, level 2 unlocks towers 0 and 1, and towers 2 and up stay locked.
        if (tower < level) return false;
        return true;
    }

    private bool IsTowerHasDescription(int level, int tower)
    {
        // At level 0 no tower gets a description, not even tower 0.
        if(level == 0) return false;
        if (level == tower) return true;
        return false;
    }
}
