/*
 * Runs a stage-by-stage selection menu: each stage has a panel in stages and its own cursor in
 * levelIndex, bounded by minIndex and maxIndex, over the shared items array. SwitchLeft and
 * SwitchRight wrap the cursor and swap which item is active. BtnNextStageOrStart moves through the
 * stages and, after the last, shows the controls panel. LoadGame hands the stage 0 and stage 1
 * choices to TALDEVEX_Game.Open and switches containers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TALDEVEX_Select : MonoBehaviour
{
    public static TALDEVEX_Select Instance;

    public GameObject selectContainer, gameContainer, endGameContainer, controlContainer;
    public GameObject[] items, stages;
    /// <summary>
    /// Indexed by stage, so each needs an entry per stage; each stage's min-to-max range must also
    /// index into items.
    /// </summary>
    public int[] levelIndex, maxIndex, minIndex, prevIndex;

    public int stage;

    void Awake()
    {
        Instance = this;

        items[0].SetActive(true);
    }

    void Start()
    {
        ChangeStage(0);

        ShowSelect();
    }

    public void SwitchLeft()
    {
        // The old index is kept so its item can be hidden after the cursor moves.
        prevIndex[stage] = levelIndex[stage];

        // Wraps around: with min 2 and max 5, left from 2 goes to 5, and right from 5 goes to 2.
        if (levelIndex[stage] == minIndex[stage])
            levelIndex[stage] = maxIndex[stage];
        else
            levelIndex[stage]--;

        items[prevIndex[stage]].SetActive(false);
        items[levelIndex[stage]].SetActive(true);
    }
    public void SwitchRight()
    {
        prevIndex[stage] = levelIndex[stage];

        if (levelIndex[stage] == maxIndex[stage])
            levelIndex[stage] = minIndex[stage];
        else
            levelIndex[stage]++;

        items[prevIndex[stage]].SetActive(false);
        items[levelIndex[stage]].SetActive(true);
    }

    public void ShowSelect()
    {
        selectContainer.SetActive(true);
        gameContainer.SetActive(false);

        endGameContainer.SetActive(false);
    }
    public void CloseSelect()
    {
        selectContainer.SetActive(false);
        gameContainer.SetActive(true);

        endGameContainer.SetActive(false);
    }

    public void ChangeStage(int _stage)
    {
        foreach (GameObject g in stages)
            g.SetActive(false);

        stage = _stage;

        // Entering a stage, including going back to one, resets its cursor to the minimum,
        // dropping the earlier choice.
        levelIndex[stage] = minIndex[stage];

        foreach (GameObject g in items)
            g.SetActive(false);

        items[levelIndex[stage]].SetActive(true);

        stages[stage].SetActive(true);
    }

    public void BtnNextStageOrStart()
    {
        // With two stages, stage 0 advances to stage 1, and stage 1 shows the controls instead.
        if (stage < stages.Length - 1)
            ChangeStage(stage + 1);
        else
            ShowSelectControls();
    }

    public void Close()
    {
        ShowSelect();
    }

    public void ShowEndGame()
    {
        selectContainer.SetActive(false);
        gameContainer.SetActive(false);

        endGameContainer.SetActive(true);
    }

    public void BtnMenuSelect()
    {
        if (Instance.stage == 0)
            SceneManager.LoadScene("menu");
        else
            Instance.ChangeStage(stage - 1);
    }

    public void ShowSelectControls()
    {
        controlContainer.SetActive(true);
    }

    public void LoadGame()
    {
        // The second argument is relative to stage 1's minimum: levelIndex[1] of 7 with
        // minIndex[1] of 5 passes 2.
        TALDEVEX_Game.Instance.Open(levelIndex[0], levelIndex[1] - minIndex[1]);
        CloseSelect();
    }
}
