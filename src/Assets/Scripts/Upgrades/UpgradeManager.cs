/*
 * Offers three random upgrades and records the ones the player takes. GenerateChoices filters
 * allUpgrades against the stack counts in playerUpgrades, shuffles the result and fills the shared
 * currentChoices list. ApplyUpgrade then raises that upgrade's count, adds or refreshes its UI
 * item, and passes the stat key and amount to both the player stats and the data-leak stats.
 */
using UnityEngine;
using System.Collections.Generic;
public class UpgradeManager : MonoBehaviour
{
    [SerializeField] private PlayerStats playerStats;
    [SerializeField] private DataLeakStats dataLeakStats;
    [SerializeField] private PlayerUpgradesUI playerUpgradesUI;
    public List<UpgradeData> allUpgrades;//ЗАПОЛНИТЬ ИЗ ПАПКИ ФАЙЛАМИ UPGRADE DATA

    // UpgradeData - УПГРЕЙД, int - СДЕЛАННЫЕ СТАКИ ЭТОГО УПГРЕЙДА
    public Dictionary<UpgradeData, int> playerUpgrades = new Dictionary<UpgradeData, int>();
    /// <summary>
    /// Created with three null slots so GenerateChoices can assign by index; each call overwrites
    /// and returns this same list.
    /// </summary>
    public List<UpgradeData> currentChoices = new List<UpgradeData>(new UpgradeData[3]);
    public List<UpgradeData> GenerateChoices()
    {
        List<UpgradeData> validCandidates = new List<UpgradeData>();
        foreach(UpgradeData candidate in allUpgrades)
        {
            // maxStacks 0 means no cap. An owned upgrade stays eligible only below a positive cap,
            // so with a cap of 3 it passes at 2 stacks and is left out at 3.
            if (candidate.maxStacks == 0)
            {
                validCandidates.Add(candidate);
            }
            else if(playerUpgrades.ContainsKey(candidate))
            {
                if (candidate.maxStacks > 0 && playerUpgrades[candidate] < candidate.maxStacks)
                {
                    validCandidates.Add(candidate);
                }
            }
            else if(!playerUpgrades.ContainsKey(candidate)) // В СПИСКЕ НЕТ - СРАЗУ ПРОХОД ПРОВЕРКИ
            {
                validCandidates.Add(candidate);
            }
        }

        ShuffleList(validCandidates);
        // Needs at least three candidates, otherwise indexing throws.
        currentChoices[0] = validCandidates[0];
        currentChoices[1] = validCandidates[1];
        currentChoices[2] = validCandidates[2];
        return currentChoices;
    }
    public void ApplyUpgrade(UpgradeData upgrade)
    {
        if (playerUpgrades.ContainsKey(upgrade))
        {
            playerUpgrades[upgrade] += 1;
            playerUpgradesUI.UpdateUpgradeItem(upgrade);
        }
        else
        {
            playerUpgrades.Add(upgrade, 1);
            playerUpgradesUI.AddUpgradeItem(upgrade);
        }

        playerStats.ApplyUpgrade(upgrade.statType, upgrade.value);
        dataLeakStats.UpgradeStats(upgrade.statType, upgrade.value);
    }

    //ФУНКЦИЯ ДЛЯ ПЕРЕМЕШИВАНИЯ СПИСКА
    void ShuffleList<T>(List<T> list) 
    {
        // Fisher–Yates shuffle: Range's integer upper bound is exclusive, so passing i + 1 lets
        // element i stay in place.
        for (int i = list.Count - 1; i > 0; i--)
        {
            int randomIndex = UnityEngine.Random.Range(0, i + 1);
            T temp = list[i];
            list[i] = list[randomIndex];
            list[randomIndex] = temp;
        }
    }
}
