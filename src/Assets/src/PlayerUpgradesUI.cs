/*
 * Shows taken upgrades in a fixed row of slots. AddUpgradeItem fills and shows the next unused
 * slot, while UpdateUpgradeItem bumps the count on every slot whose name matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerUpgradesUI : MonoBehaviour
{
    [SerializeField] private List<GameObject> upgradeItems = new List<GameObject>(7);
    /// <summary>
    /// Index of the next empty slot; the number of slots limits how many different upgrades can be
    /// added.
    /// </summary>
    private int currentUpgradeItemSlot;

    public void AddUpgradeItem(UpgradeData upgrade)
    {
        upgradeItems[currentUpgradeItemSlot].GetComponent<UpgradeItem>().Setup(upgrade);
        upgradeItems[currentUpgradeItemSlot].SetActive(true);
        currentUpgradeItemSlot++;
    }

    public void UpdateUpgradeItem(UpgradeData upgrade)
    {
        foreach (GameObject item in upgradeItems)
        {
            UpgradeItem upgradeItemComponent = item.GetComponent<UpgradeItem>();
            if (upgradeItemComponent.upgradeName == upgrade.upgradeName)
            {
                upgradeItemComponent.UpdateItemCount();
            }
        }
    }
}
