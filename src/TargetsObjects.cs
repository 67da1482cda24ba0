using UnityEngine;

public class TargetsObjects : MonoBehaviour
{
    public Target[] targets;

    // Start is called before the first frame update
    void Start()
    {
        foreach (var trg in targets)
        {
            trg.gameObject.SetActive(false);
        }

        // Subtracting minIndex[1] makes the level index zero-based; only that target stays active.
        targets[TALDEVEX_Select.Instance.levelIndex[1] - TALDEVEX_Select.Instance.minIndex[1]].gameObject.SetActive(true);
    }
}
