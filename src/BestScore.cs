/*
 * Keeps the highest score in PlayerPrefs under "BestScore" and shows it and the current score in
 * labels. A missing key reads 0, and a tie is not rewritten.
 */
using UnityEngine;

public class BestScore : MonoBehaviour
{
    public static BestScore Instance;

    public UILabel bestScoreLabel;
    public UILabel[] currentScoreLabels;

    private void Awake()
    {
        Instance = this;
    }

    public void SaveRecords(int score)
    {
        if (score > PlayerPrefs.GetInt("BestScore"))
            PlayerPrefs.SetInt("BestScore", score);

        bestScoreLabel.text = PlayerPrefs.GetInt("BestScore") + "";
    }

    public void UpdateCurrentScore(int score, int index)
    {
        currentScoreLabels[index].text = score + "";
    }
}
