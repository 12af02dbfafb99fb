/*
 * Builds the row of shop building-level tiles, one per level from 1 up to 10, and keeps them in
 * levelItems so that a confirmed upgrade can re-skin the matching tile. Init pairs each level's
 * reference data with an available upgrade found by GetUpgradeDetail and with the current building
 * level. It then picks a thumbnail or full building sprite and hands all of this to the tile. The
 * static Instance is set in Awake, so the panel that awoke last is the one the tiles call back
 * into.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using static BaseRefBookResponse;
using static GetAvailableUpgradesResponse;

public class StoreBuildingLevelsPanel : MonoBehaviour
{
    private static StoreBuildingLevelsPanel _instance;
    public List<Sprite> thumbSpriteList;
    public List<Sprite> buildingSpriteList;

    public GameObject content;
    public List<StoreBuildingLevelItem> levelItems;

    public static StoreBuildingLevelsPanel Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;
    }

	/// <summary>
	/// Levels are taken from levelDictionary.Values in that collection's order, so entry i-1 is
	/// treated as level i. Both sprite lists need at least as many entries as there are tiles
	/// created.
	/// </summary>
	public void Init(Dictionary<string, BuildingLevel> levelDictionary, GetAvailableUpgradesResponse availableUpgrades, int currentBuildingLevel)
	{     
        Dictionary<string, BuidlingUpgradeDetail> availaleUpgradesDict = availableUpgrades.data.availale_upgrades;
		levelItems = new List<StoreBuildingLevelItem>();

		Debug.Log("availaleUpgradesDict: " + availaleUpgradesDict.Count);
		Debug.Log("currentBuildingLevel: " + currentBuildingLevel);

		List<BuildingLevel> list = new List<BuildingLevel>(levelDictionary.Values);
		// Levels 1 to 10 at most, one tile per entry.
		for (int i = 1; i < 11; i++)
		{
			// With 4 entries, only tiles 1 to 4 are made and the remaining iterations skip.
			if (list.Count >= i)
			{
				BuidlingUpgradeDetail upgradeDetail = GetUpgradeDetail(availaleUpgradesDict, i);

				GameObject obj = InitItemPrefab("StoreBuildingLevelItem", i);
				StoreBuildingLevelItem levelItem = obj.GetComponent<StoreBuildingLevelItem>();

				// With currentBuildingLevel 3, tiles 1 to 3 count as built.
				bool isConstructed = IsConstructed(currentBuildingLevel, i);

                Sprite sprite = thumbSpriteList[i - 1];

                // Built and upgradable levels show the full building sprite. Locked ones keep the
                // thumbnail.
                if (isConstructed || upgradeDetail != null)
                {
                    sprite = buildingSpriteList[i - 1];
                }

                levelItem.InitItem(i, sprite, list[i - 1], upgradeDetail, isConstructed);
				levelItems.Add(levelItem);
				obj.SetActive(true);
			}
		}
	}

	private GameObject InitItemPrefab(string prefabName, int s)
	{
		GameObject obj = Instantiate(Resources.Load("Prefabs/ListItems/StoreBuildingPopup/" + prefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		obj.transform.SetParent(content.transform);

		RectTransform rect = obj.GetComponent<RectTransform>();
		rect.offsetMin = new Vector2(0, 0);
		rect.offsetMax = new Vector2(0, 0);
		rect.localScale = new Vector3(1, 1, 1);
		// Width grows by 10 units per level, so level 1 is 250 wide and level 10 is 340.
		rect.sizeDelta = new Vector2(240 + s * 10, 320);
		rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y, 0);

		return obj;
	}

	/// <summary>
	/// Destroys the tiles but keeps the list, which holds the destroyed references until Init
	/// replaces it.
	/// </summary>
	public void ClearGameObjectsList()
	{
		if (levelItems != null)
		{
			foreach (StoreBuildingLevelItem item in levelItems)
			{
				if (item != null && item.gameObject != null)
				{
					Destroy(item.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// A detail matches only for building id 101, when it is not blocked by a previous upgrade, and
	/// when its first upgrade leads to level i. If several match, the last one in dictionary order
	/// wins. If none match, the result is null.
	/// </summary>
	public BuidlingUpgradeDetail GetUpgradeDetail(Dictionary<string,BuidlingUpgradeDetail> availaleUpgradesDict, int i)
	{
		BuidlingUpgradeDetail result = null;

		foreach(KeyValuePair<string, BuidlingUpgradeDetail> pair in availaleUpgradesDict)
		{
            if(pair.Value.building_id == 101 
               && pair.Value.is_blocked_by_previous == 0
               && pair.Value.upgrades != null
               && pair.Value.upgrades.Count > 0
               && pair.Value.upgrades[0].new_building_level == i)
			{
                result = pair.Value;
			}
		}

        return result;
	}

	private bool IsConstructed(int level, int i)
	{
		return level >= i;
	}

    /// <summary>
    /// index is one-based, as given to StoreBuildingLevelItem.InitItem.
    /// </summary>
    public void RefreshCurrentUpgrade(int index)
    {
        levelItems[index - 1].RefreshUpdate(buildingSpriteList[index - 1], true);
    }
}
