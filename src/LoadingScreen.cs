/*
 * Shows the loading screen, then, as a coroutine stepped once a frame, cycles the label through
 * Loading with zero to three dots, back to none after three.
 */
using System.Collections;
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    public static LoadingScreen Instance;

    public GameObject screen;
    public UILabel label;

    private void Awake()
    {
        Instance = this;
    }

    public IEnumerator LabelUpdate()
    {
        screen.SetActive(true);

        // Runs until the new scene replaces this one.
        for (int dots = 0; ; dots = (dots + 1) % 4)
        {
            label.text = "Loading" + new string('.', dots);

            yield return null;
        }
    }
}
