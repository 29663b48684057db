/*
 * Upgrade asset with display info, a stat key and amount to apply, and a stack cap where 0 means
 * unlimited.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewUpgradeData", menuName = "Game/Upgrade")]
public class UpgradeData : ScriptableObject
{
    public string upgradeName;
    public string upgradeDescription;
    public Sprite upgradeIcon;
    public string statType;
    public float value;
    public int maxStacks;

}
