/*
 * Classifies the screen by the main camera's width-to-height aspect ratio, so Camera.main must
 * exist whenever either method is called.
 */
using UnityEngine;

public static class AspectRatioDetector
{
    public static bool IsTablet()
    {
        // check for ipad and pad aspect ratio 4:3
        if (Camera.main.aspect >= 1.7)  /*1.7(852x480)*/
        {
            return false;
        }
        if (Camera.main.aspect >= 1.6)  /*1.6(720x450)*/
        {
            return false;
        }
        if (Camera.main.aspect >= 1.5)  /*1.5(720x480)*/
        {
            return false;
        }

        // Reached only below 1.5, so 4:3 (1.333) returns true, while 3:2 or anything wider returns
        // false.
        return true;
    }

    public static bool IsIphoneX() {
        // 2436 x 1125 = 2.13333333
        if (Camera.main.aspect >= 2.1f) {
            return true;
        }
        return false;
    }
}
