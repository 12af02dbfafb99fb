// Device stand-in: whether a network's own app is installed on the device. There is no device
// here, so the answer comes from the setting GAME_INSTALLED_APPS, a comma-separated list of the
// networks (SocialNetworkType names) whose apps count as installed; without it, none is.
using System;
using System.Linq;

public static class AppInstallHelper
{
    public static bool IsAppInstalled(SocialNetworkType networkType)
    {
        string installed = System.Environment.GetEnvironmentVariable("GAME_INSTALLED_APPS") ?? string.Empty;
        return installed.Split(',').Select(name => name.Trim()).Contains(networkType.ToString());
    }
}
