/*
 * Shows one tower level tile with its sprite, an optional lock overlay and, when asked, how many
 * followers are still missing for the next level. The missing count treats the threshold list as
 * consecutive bands.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TowerLevel : MonoBehaviour
{
    public Image levelImage, starImage, lockedImage;
    public Text toLevelFollowerCountText, followersText;

    public GameObject descritpionLayout;

    public void SetData(List<BaseRefBookResponse.SocialUpgradeLevel> optionList,Sprite levelSprite, 
        bool isLockedLevel, bool hasDescription, int followrsCount)
    {
        levelImage.sprite = levelSprite;
        
        if (isLockedLevel)
        {
            lockedImage.gameObject.SetActive(true);
        }
        else
        {
            lockedImage.gameObject.SetActive(false);
        }

        if (hasDescription)
        {
            // The count is written only when the description layout is shown.
            toLevelFollowerCountText.text = "" + ToLevelCount(optionList, followrsCount);
            descritpionLayout.gameObject.SetActive(true);
        }
        else
        {
            descritpionLayout.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Finds the band from threshold i up to, but not including, threshold i+1 that holds
    /// followersCount, and returns the distance to the band's upper end. At or above the last
    /// threshold, or below the first, the result is 0. Example: thresholds 0, 100 and 500 with 120
    /// followers give 380.
    /// </summary>
    private int ToLevelCount(List<BaseRefBookResponse.SocialUpgradeLevel> optionList, int followersCount)
    {
        int resultCount = 0;
        for (int i = 0; i < optionList.Count; i++)
        {
            if (i == optionList.Count - 1)
            {
                if (followersCount >= optionList[i].threshold)
                {
                    resultCount = 0;
                }
            }
            else if (followersCount >= optionList[i].threshold && followersCount < optionList[i + 1].threshold)
            {
                resultCount = optionList[i + 1].threshold - followersCount;
            }
        }
        return resultCount;
    }
}
