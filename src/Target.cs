/*
 * Handles a hit on a target by destroying its parent object and reporting to the controller, and
 * turns the target on start to face the player camera about the vertical axis.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
    bool isDestroyed;

    void Damage(float dmg)
    {
        // Destroy only takes effect at the end of the frame, so this flag stops a second hit in
        // the same frame from scoring twice.
        if (isDestroyed == true)
        {
            return;
        }

        Destroy(transform.parent.gameObject);

        isDestroyed = true;

        ShootingRangeController.Instance.TargetDestroy();
    }

    // Start is called before the first frame update
    void Start()
    {
        transform.LookAt(
            ShootingRangeController.Instance.playerCam.transform
        );

        transform.localRotation =
            Quaternion.Euler(0, transform.localEulerAngles.y, 0);
    }
}
