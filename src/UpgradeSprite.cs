/*
 * Serializable pairing of a quick upgrade type with its sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradeSprite
{
    public QuickUpgradeType upgrade;
    public Sprite sprite;
}
