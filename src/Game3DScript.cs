/*
 * Fires one hitscan shot per new press of gunPressed, but only while the range is started and ammo
 * remains. Each shot spends a round and sends Damage to the nearest collider straight ahead of the
 * camera. OpenFPS sets weaponIndex, which picks the refill from maxAmmo; before any call,
 * ReloadAmmo uses index 0.
 */
using UnityEngine;

public class Game3DScript : MonoBehaviour
{
    public static Game3DScript Instance;

    public bool gunPressed;
    bool wasPressed;

    public int[] maxAmmo;
    public int ammo;
    public float damage;

    int weaponIndex;

    private void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        // One shot per press: holding the button does not fire again.
        if (gunPressed && !wasPressed && ShootingRangeController.Instance.isStart && ammo > 0)
        {
            ammo--;

            Transform cam = ShootingRangeController.Instance.playerCam.transform;

            RaycastHit hit;
            if (Physics.Raycast(cam.position, cam.forward, out hit))
                hit.collider.SendMessage("Damage", damage);
        }

        wasPressed = gunPressed;
    }

    public void OpenFPS(int _weaponIndex)
    {
        weaponIndex = _weaponIndex;

        ReloadAmmo();
    }

    public void ReloadAmmo()
    {
        ammo = maxAmmo[weaponIndex];
    }
}
