using UnityEngine;

public class Weapon : MonoBehaviour
{
    public bool isPressed;

    GameScript gs;

    // Start is called before the first frame update
    void Start()
    {
        gs = GameScript.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnPress(bool isPress)
    {
        // Copies the button's pressed state to the shared GameScript flag.
        gs.gunPressed = isPress;
    }
}
