/*
 * Holds references to the icon sprite and the two text fields that AchievementController fills for
 * each list row.
 */
using UnityEngine;

public class AchievementItem : MonoBehaviour
{
    public Sprite image;
    public SpriteText title;
    public SpriteText description;
}
