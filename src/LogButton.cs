/*
 * Invokes onActivate when the button is held for longer than holdTimer seconds, or whenever the
 * backquote key is released. ButtonDown starts the hold count and ButtonUp cancels it. A completed
 * hold clears down, so keeping the button pressed fires only once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LogButton : MonoBehaviour {

    public float holdTimer = 3;
    public GameObject logContainer;
    bool down;
    float downTimer;

    public UnityEvent onActivate;

    void Update ()
    {
        if (down)
        {
            downTimer += Time.deltaTime;
        }

        if (downTimer > holdTimer)
        {
            down = false;
            downTimer = 0;
            onActivate.Invoke();
        }

        if(Input.GetKeyUp(KeyCode.BackQuote)){
            onActivate.Invoke();
        }

    }


    public void ButtonDown()
    {
        down = true;
        downTimer = 0;
    }

    public void ButtonUp()
    {
        down = false;
        downTimer = 0;
    }
}
