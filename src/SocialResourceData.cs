/*
 * Groups a social network type with its title, preview and image paths.
 */
using System.Collections.Generic;
public class SocialResourceData
{
    public SocialNetworkType socialNetworkType { get; set; }
    public List<string> previewPathList { get; set; }
    public string titleName { get; set; }
    public string titleIconPath { get; set; }
    public string towerImgPath { get; set; }
}
