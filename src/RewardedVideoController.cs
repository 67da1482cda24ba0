/*
 * Adds to the Currency total kept in PlayerPrefs, where a missing key starts at 0, and returns
 * per-item reward multipliers by index.
 */
using UnityEngine;

public class RewardedVideoController : MonoBehaviour
{
    public static RewardedVideoController Instance;

    public int[] itemRewardMultipliers;

    private void Awake()
    {
        Instance = this;
    }

    public int GetItemRewardMultiplierByIndex(int index)
    {
        return itemRewardMultipliers[index];
    }

    public void AddCurrency(int value, int itemIndex)
    {
        PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + value);
    }
}
