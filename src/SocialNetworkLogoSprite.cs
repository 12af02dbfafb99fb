/*
 * Serializable pairing of a network id and type with its logo sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class SocialNetworkLogoSprite
{
    public int socialId;
    public Sprite sprite;
    public string type;
}
