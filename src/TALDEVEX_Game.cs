/*
 * Runs one shooting session as a singleton, keeping game time frozen while the player chooses.
 * Open activates the chosen weapon item, resumes time and enters the Selected state. Update then
 * counts down timeLeftToStart while isLook is true, resetting it otherwise, and calls StartGame,
 * which hands the choice to ShootingRangeController. GameOver saves scores, shows the end screen
 * and freezes time again. In Cardboard control mode the banner is hidden and a gaze countdown is
 * used; BackToSelect credits the score and reloads the "game" scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TALDEVEX_Game : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recent instance; the other scripts reach this component through it.
    /// </summary>
    public static TALDEVEX_Game Instance;

    [Header("[Main Settings]")]
    public GameState gameState;
    public GameObject player;

    [Header("[Game Items]")]
    public GameObject currentGameItem;
    public int gameItemIndex;
    public GameObject[] gameItems;

    [Header("[Reward]")]
    public int baseReward;
    public UILabel scoreLabel;

    [Header("[Cardboard]")]
    public bool isLook;
    public float timeToStart;
    /// <summary>
    /// Seconds left before StartGame fires in the Selected state; zero or less starts the game on
    /// the next Selected frame.
    /// </summary>
    float timeLeftToStart;

    private void Awake()
    {
        Instance = this;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        GameInitialization();
    }
    private void Start()
    {
        // Game time stays frozen while the player chooses; Open sets the scale back to 1 and
        // GameOver sets it to 0 again.
        Time.timeScale = 0;

        if (AdMob.Instance)
            AdMob.Instance.ShowNormalBanner();
    }
    private void Update()
    {
        if (gameState == GameState.Selected)
        {
            // With timeToStart 3 and isLook held true, about three seconds of frames bring this to
            // zero or below, and the following frame calls StartGame. Any frame with isLook false
            // resets it to 3.
            if (timeLeftToStart > 0)
            {
                if (isLook)
                {
                    timeLeftToStart -= Time.deltaTime;
                }
                else
                {
                    timeLeftToStart = timeToStart;
                }
            }
            else
            {
                StartGame();
            }
        }
        else if (gameState == GameState.Starded)
        {
        }
    }

    //Game Initialization
    void GameInitialization()
    {
        gameState = GameState.Select;
    }
    //Show Game Items
    public void Open(int weaponIndex, int targetIndex)
    {
        gameItemIndex = weaponIndex;
        // weaponIndex indexes gameItems directly, so it must lie within that array's bounds.
        currentGameItem = gameItems[gameItemIndex];
        currentGameItem.SetActive(true);

        ManagementControl.Instance.EnableSelectedManagementType();

        if (ManagementControl.Instance.typeManagementControl == TypeOfManagementControl.Cardboard)
        {
            if (AdMob.Instance)
                AdMob.Instance.HideNormalBanner();

            // Cardboard players must keep looking for timeToStart seconds; other modes get 0, so
            // the game starts on the first Update in the Selected state.
            timeLeftToStart = timeToStart;
        }
        else
        {
            timeLeftToStart = 0;
        }

        gameState = GameState.Selected;

        // Needed for the countdown: while timeScale is 0, Time.deltaTime is 0 and timeLeftToStart
        // would never fall.
        Time.timeScale = 1;

        ShootingRangeController.Instance.Prepare(weaponIndex);
    }
    //Start Game
    public void StartGame()
    {
        gameState = GameState.Starded;

        if (ManagementControl.Instance.typeManagementControl == TypeOfManagementControl.Cardboard)
        {
            ManagementControl.Instance.cardboardCanvas.SetActive(false);
            ManagementControl.Instance.cardboardMoveButton.SetActive(true);
        }

        // Passes the first stage's selection (the same value LoadGame sent to Open as weaponIndex)
        // and whether Cardboard mode is active.
        ShootingRangeController.Instance.Init(TALDEVEX_Select.Instance.levelIndex[0], ManagementControl.Instance.typeManagementControl == TypeOfManagementControl.Cardboard);
    }
    //The game over
    public void GameOver()
    {
        gameState = GameState.Ended;

        if (ManagementControl.Instance.typeManagementControl == TypeOfManagementControl.Cardboard)
        {
            if (AdMob.Instance)
                AdMob.Instance.ShowNormalBanner();

            ManagementControl.Instance.LoadNone();
        }

        // Both calls read the controller's final score; records are saved before the current score
        // is shown.
        BestScore.Instance.SaveRecords(ShootingRangeController.Instance.score);

        BestScore.Instance.UpdateCurrentScore(ShootingRangeController.Instance.score, 0);

        SoundPlayer.Instance.StopLoopSound(string.Empty);

        TALDEVEX_Select.Instance.ShowEndGame();

        Time.timeScale = 0;
    }

    /// <summary>
    /// isLook is read only by Update in the Selected state; while it is false the start countdown
    /// keeps resetting.
    /// </summary>
    public void EnebleTimer()
    {
        isLook = true;
    }
    public void DisableTimer()
    {
        isLook = false;
    }

    public void PhaseEffects()
    {
    }

    public void AddScore(int value)
    {
        RewardedVideoController.Instance.AddCurrency(value, -1);

        // The label shows only this call's value, not a running total.
        scoreLabel.text = "You got: " + value;
    }
    public void BackToSelect()
    {
        // The session's final score is credited before the scene reloads.
        RewardedVideoController.Instance.AddCurrency(ShootingRangeController.Instance.score, -1);
        ManagementControl.Instance.LoadNone();
        StartCoroutine(LoadNewLevel("game"));
    }
    IEnumerator LoadNewLevel(string levelName)
    {
        // Loading starts at once; the coroutine waits on it only when a loading screen exists to
        // animate its label meanwhile.
        AsyncOperation async = SceneManager.LoadSceneAsync(levelName);
        if (LoadingScreen.Instance)
        {
            StartCoroutine(LoadingScreen.Instance.LabelUpdate());
            yield return async;
        }
    }
}
