/*
 * Displays one owned upgrade. Setup copies the upgrade's icon and name and shows a count of 1, and
 * each UpdateItemCount call raises that count by one and redisplays it.
 */
using UnityEngine;
using TMPro;

public class UpgradeItem : MonoBehaviour
{
    [SerializeField] private GameObject icon;
    [SerializeField] private TextMeshProUGUI count;

    private int itemsCount = 1;
    public string upgradeName;
    public void Setup(UpgradeData upgrade)
    {
        icon.GetComponent<UnityEngine.UI.Image>().sprite = upgrade.upgradeIcon;
        count.text = $"{itemsCount}";
        upgradeName = upgrade.upgradeName;

    }

    public void UpdateItemCount()
    {
        itemsCount += 1;
        count.text = $"{itemsCount}";
    }
}
