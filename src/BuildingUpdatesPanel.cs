/*
 * Fills up to five level slots for one building, and refreshes a slot once its upgrade is
 * confirmed. Init takes the server's level reference book, the upgrades on offer and the current
 * building level. For each slot it finds the matching offered upgrade through GetUpgradeDetail,
 * works out whether the slot is built, picks a sprite and hands everything to that slot's
 * MediaBuildingItem. Slot i stands for building level i + 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BuildingUpdatesPanel : MonoBehaviour
{
    /// <summary>
    /// Placeholder thumbnails, indexed by slot, shown for levels that are neither built nor offered
    /// for upgrade.
    /// </summary>
    public List<Sprite> thumbSpriteList;
    /// <summary>
    /// Full building art, indexed by slot, used once a level is built or can be upgraded to.
    /// </summary>
    public List<Sprite> buildingSpriteList;

    public List<MediaBuildingItem> mediaBuildingItems;

    public void Init(Dictionary<string, BaseRefBookResponse.BuildingLevel> levelDictionary,
        GetAvailableUpgradesResponse availableUpgrades,
        int currentBuildingLevel,
        BuildingServerEnum buidlingType
        )
    {
        Dictionary<string, GetAvailableUpgradesResponse.BuidlingUpgradeDetail> availaleUpgradesDict = availableUpgrades.data.availale_upgrades;
        Debug.Log("availaleUpgradesDict: " + availaleUpgradesDict.Count);
        List<BaseRefBookResponse.BuildingLevel> buildingLevelsAll = levelDictionary.Values.ToList();

        // Stops at the smaller of five and the number of levels, so a building with three levels
        // fills only slots 0 to 2 and leaves the rest untouched.
        for (int i = 0; i < 5; i++)
        {
            if (buildingLevelsAll.Count > i)
            {

                GetAvailableUpgradesResponse.BuidlingUpgradeDetail upgradeDetail = GetUpgradeDetail(availaleUpgradesDict, i, buidlingType);


                MediaBuildingItem item = mediaBuildingItems[i];
                // Slot i counts as built when i <= currentBuildingLevel - 1. For example, current
                // level 3 marks slots 0, 1 and 2 as built.
                bool isConstructed = IsConstructed(currentBuildingLevel - 1, i);
                Sprite thumSprite = thumbSpriteList[i];
                if (isConstructed || upgradeDetail != null)
                    thumSprite = buildingSpriteList[i];
                item.InitItem(i, thumSprite, buildingLevelsAll[i], upgradeDetail, isConstructed, buidlingType);
            }
        }
    }

    public GetAvailableUpgradesResponse.BuidlingUpgradeDetail GetUpgradeDetail(
        Dictionary<string, GetAvailableUpgradesResponse.BuidlingUpgradeDetail> availaleUpgradesDict,
        int i, BuildingServerEnum buidlingType)
    {
        GetAvailableUpgradesResponse.BuidlingUpgradeDetail upgradeDetail = null;

        foreach (var value in availaleUpgradesDict)
        {
            // An upgrade fits slot i only for the same building, when it is not blocked by an
            // earlier level and its first upgrade leads to level i + 1. If several entries fit,
            // the last one enumerated is returned, and null means nothing fits.
            if (
                value.Value.building_id == (int)buidlingType &&
                value.Value.is_blocked_by_previous == 0 &&
                value.Value.upgrades != null && value.Value.upgrades.Count > 0 &&
                value.Value.upgrades[0].new_building_level == i + 1)
            {
                upgradeDetail = value.Value as GetAvailableUpgradesResponse.BuidlingUpgradeDetail;
            }
        }

        return upgradeDetail;
    }

    private bool IsConstructed(int level, int i)
    {
        return (level >= i) ? true : false;
    }

    public void RefreshCurrentUpgrade(int index)
    {
        // Called after an upgrade is confirmed: it swaps in the full art and marks the slot built.
        mediaBuildingItems[index].RefreshUpdate(buildingSpriteList[index], true);
    }
}
