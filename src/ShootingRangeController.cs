/*
 * Runs a timed shooting round through the shared static Instance. Prepare opens the first-person
 * view for a weapon and spawns that weapon's maximum number of targets, and Init sets the
 * cardboard flag and starts the countdown from timeGame. Update then counts the timer down, shows
 * it as mm:ss, and at zero stops the round, hides the weapons and calls GameOver. Each destroyed
 * target adds score and spawns a replacement.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootingRangeController : MonoBehaviour
{
    public static ShootingRangeController Instance;

    public bool isStart;

    public GameObject playerCam;

    [Header("Score")]
    public Text scoreUI;

    int __score;
    /// <summary>
    /// The setter also rewrites scoreUI, so changes made through this property keep the display in
    /// sync with __score.
    /// </summary>
    public int score
    {
        get
        {
            return __score;
        }

        set
        {
            __score = value;

            scoreUI.text = score + "";
        }
    }

    public int[] scoreHitWeapon;

    [Header("Cardboard")]
    public bool isCardboard;

    [Header("Targets")]
    public GameObject targetPrefab;
    public float radiusTargets;
    public Transform targetParent;

    public int countTargetsOnScene;
    public int[] maxTargets;

    [Header("Timer")]
    public float timer;

    public Text timerUI;

    public int minutes;
    public int seconds;

    public float timeGame = 180;

    [Header("End")]
    public GameObject weaponsObj;

    private void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart == false)
        {
            return;
        }

        timer -= Time.deltaTime;

        // For example, a timer of 125.7 gives seconds (int)(5.7) = 5 and minutes 125 / 60 = 2, so
        // the display shows "02:05".
        seconds = (int)(timer % 60);
        minutes = (int)timer / 60;

        timerUI.text = string.Format("{0:00}:{1:00}", minutes, seconds);

        if (timer <= 0)
        {
            isStart = false;
            weaponsObj.SetActive(false);
            TALDEVEX_Game.Instance.GameOver();
        }
    }

    void Reload()
    {
        Game3DScript.Instance.ReloadAmmo();
    }

    public void TargetDestroy()
    {
        // The gain is the selected weapon's base value times its reward multiplier, both looked up
        // by levelIndex[0]. For example, a base of 10 with multiplier 2 adds 20.
        score +=
            scoreHitWeapon[TALDEVEX_Select.Instance.levelIndex[0]] *
            RewardedVideoController.Instance.GetItemRewardMultiplierByIndex(
                TALDEVEX_Select.Instance.levelIndex[0]
            );

        countTargetsOnScene--;

        // A replacement spawns only while the count is below that weapon's maximum, so the number
        // of targets stays at the limit.
        if (countTargetsOnScene < maxTargets[TALDEVEX_Select.Instance.levelIndex[0]])
        {
            SpawnTarget();
        }
    }

    public void Prepare(int weaponIndex)
    {
        Game3DScript.Instance.OpenFPS(weaponIndex);

        for (int i = 0; i < maxTargets[weaponIndex]; i++)
        {
            SpawnTarget();
        }
    }

    public void Init(int weaponIndex, bool _isCardboard)
    {
        isCardboard = _isCardboard;
        isStart = true;

        timer = timeGame;
    }

    public void SpawnTarget()
    {
        var spawn = Instantiate(targetPrefab, targetParent);

        // The random point inside the circle is mapped onto local x and z at height 0, which
        // spreads targets flat around the parent.
        Vector2 rand = Random.insideUnitCircle * radiusTargets;

        spawn.transform.localPosition = new Vector3(rand.x, 0, rand.y);

        countTargetsOnScene++;
    }
}
