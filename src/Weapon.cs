using UnityEngine;

public class Weapon : MonoBehaviour
{
    public bool isPressed;

    Game3DScript gs;

    // Start is called before the first frame update
    void Start()
    {
        gs = Game3DScript.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnPress(bool isPress)
    {
        // Copies the button's pressed state to the shared Game3DScript flag.
        gs.gunPressed = isPress;
    }
}
