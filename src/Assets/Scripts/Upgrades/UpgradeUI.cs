/*
 * Fills three upgrade slots from a list of choices and shows or hides the panel that holds them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UpgradeUI : MonoBehaviour
{
    [SerializeField] private GameObject upgradePanel;
    [SerializeField] private UpgradeSlot[] upgradeSlots;
    
    public void ShowChoices(List<UpgradeData> choices)
    {
        // Needs at least three choices and three slots; any items past the third in either are
        // ignored.
        upgradeSlots[0].Setup(choices[0]);
        upgradeSlots[1].Setup(choices[1]);
        upgradeSlots[2].Setup(choices[2]);

        upgradePanel.SetActive(true);
    }

    public void HideChoices()
    {
        upgradePanel.SetActive(false);
    }
}
