/*
 * Acts as one selectable upgrade card. Setup stores an upgrade and fills the card's name,
 * description and icon from it. OnButtonClick raises the UI-press event and then broadcasts the
 * stored upgrade as the selection.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

public class UpgradeSlot : MonoBehaviour
{
    
    [SerializeField] private UpgradeData currentUpgrade;
    [SerializeField] private Sprite image;
    [SerializeField] private GameObject icon;
    [SerializeField] private TextMeshProUGUI nameText;
    [SerializeField] private TextMeshProUGUI descriptionText;
    public void Setup(UpgradeData upgrade)
    {

        currentUpgrade = upgrade;
        image = upgrade.upgradeIcon;
        nameText.text = upgrade.upgradeName;
        descriptionText.text = upgrade.upgradeDescription;
        icon.GetComponent<UnityEngine.UI.Image>().sprite = image;
    }

    public void OnButtonClick()
    {
        GameEvents.OnUIPress?.Invoke();
        Debug.Log("Нажал на кнопку");
        // Sends currentUpgrade, which is whatever the last Setup call stored.
        GameEvents.OnUpgradeSelected.Invoke(currentUpgrade);
        Debug.Log("Он апгрейд селектед");
    }

}
