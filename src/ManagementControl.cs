/*
 * Holds the chosen control type and switches XR to suit it. EnableSelectedManagementType loads the
 * cardboard device, turns XR on and shows the cardboard canvas only for Cardboard. LoadNone loads
 * the None device and turns XR off.
 */
using UnityEngine;
using UnityEngine.XR;

public enum TypeOfManagementControl
{
    Touch,
    Cardboard
}

public class ManagementControl : MonoBehaviour
{
    public static ManagementControl Instance;

    public TypeOfManagementControl typeManagementControl;

    public GameObject cardboardCanvas;
    public GameObject cardboardMoveButton;

    private void Awake()
    {
        Instance = this;
    }

    public void EnableSelectedManagementType()
    {
        // Touch controls are on the game screen already; only the headset needs setting up.
        if (typeManagementControl == TypeOfManagementControl.Cardboard)
        {
            XRSettings.LoadDeviceByName("cardboard");
            XRSettings.enabled = true;

            cardboardCanvas.SetActive(true);
        }
    }

    public void LoadNone()
    {
        XRSettings.LoadDeviceByName("None");
        XRSettings.enabled = false;
    }
}
