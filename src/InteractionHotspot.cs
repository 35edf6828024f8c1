/*
 * Routes input and gesture results to the entries in input and gestures, passing each result only
 * to entries whose type matches it. Entries are initialized with this hotspot on Awake and again
 * on every enable. SetListener assigns one listener object to every entry of a list, then
 * reinitializes those entries, but only for lists whose listener interface that object carries.
 * Each Send method logs the call and does nothing once the hotspot has been destroyed. When the
 * object is selected in the editor, every entry gets SetName and message reports whether a 2D
 * collider or RectTransform is present.
 */
using System.Collections.Generic;
using UnityEngine;

public class InteractionHotspot : MonoBehaviour
{

    public List<InputHotspotEvent> input = new List<InputHotspotEvent>();
    public List<GestureHotspotEvent> gestures = new List<GestureHotspotEvent>();

    /// <summary>
    /// Set by OnDestroy and checked through Invariant, so results that arrive during or after
    /// destruction are dropped.
    /// </summary>
    bool destroyed;

    [ReadOnly] public string message;

    void Awake()
    {
        foreach (var ihe in input)
            ihe.Initialize(this);
        foreach (var ghe in gestures)
            ghe.Initialize(this);
    }

    void OnEnable()
    {
        // Re-running Awake reinitializes every entry on each enable, including the enable that
        // directly follows Awake, so Initialize runs twice at startup.
        Awake();
    }

    void OnDestroy()
    {
        destroyed = true;
    }

    public void SetListener(GameObject listener)
    {
        // The two checks are independent: an object carrying both interfaces becomes the listener
        // of every gesture entry and every input entry.
        if (listener.GetComponent<IGestureListener>() != null)
        {
            foreach (GestureHotspotEvent ghe in gestures)
            {
                ghe.listener = listener;
                ghe.Initialize(this);
            }
        }

        if (listener.GetComponent<IInputListener>() != null)
        {
            foreach (InputHotspotEvent ihe in input)
            {
                ihe.listener = listener;
                ihe.Initialize(this);
            }
        }
    }

    bool Invariant()
    {
        return !destroyed;
    }

    public void SendInputStart(InputResult result)
    {
        if (!Invariant()) return;

        // Several entries may share a type; each matching entry gets the same result, in list
        // order.
        foreach (var ihe in input)
        {
            if (ihe.type == result.type)
            {
                // The log shows the hotspot name, then "~" and the listener name when a listener
                // is set.
                Debug.Log(name + (ihe.listener == null ? string.Empty : ("~" + ihe.listener.name)) + ".SendInputStart(" + ihe.type + ")");
                ihe.OnStart(result);
            }
        }
    }

    public void SendInputUpdate(InputResult result)
    {
        if (!Invariant()) return;

        foreach (var ihe in input)
        {
            if (ihe.type == result.type)
            {
                Debug.Log(name + (ihe.listener == null ? string.Empty : ("~" + ihe.listener.name)) + ".SendInputUpdate(" + ihe.type + ")");
                ihe.OnUpdate(result);
            }
        }
    }

    public void SendInputEnd(InputResult result)
    {
        if (!Invariant()) return;

        foreach (var ihe in input)
        {
            if (ihe.type == result.type)
            {
                Debug.Log(name + (ihe.listener == null ? string.Empty : ("~" + ihe.listener.name)) + ".SendInputEnd(" + ihe.type + ")");
                ihe.OnEnd(result);

            }
        }
    }


    public void SendGestureResult(GestureResult result)
    {
        if (!Invariant()) return;

        foreach (var ghe in gestures)
        {
            if (ghe.type == result.type)
            {
                Debug.Log(name + (ghe.listener == null ? string.Empty : ("~" + ghe.listener.name)) + ".SendGestureResult(" + ghe.type + ")");
                ghe.OnResult(result);
            }
        }
    }

    public void SendGestureRevoked(GestureResult revokedResult)
    {
        if (!Invariant()) return;

        foreach (var ghe in gestures)
        {
            if (ghe.type == revokedResult.type)
            {
                Debug.Log(name + (ghe.listener == null ? string.Empty : ("~" + ghe.listener.name)) + ".SendGestureRevoked(" + ghe.type + ")");
                ghe.OnRevoked(revokedResult);
            }
        }

    }

    public void SendGestureFinished(GestureResult finishedResult)
    {
        if (!Invariant()) return;

        foreach (var ghe in gestures)
        {
            if (ghe.type == finishedResult.type)
            {
                Debug.Log(name + (ghe.listener == null ? string.Empty : ("~" + ghe.listener.name)) + ".SendGestureFinished(" + ghe.type + ")");
                ghe.OnFinished(finishedResult);
            }
        }
    }

    public void SendGestureCanceled(GestureResult canceledResult)
    {
        if (!Invariant()) return;

        foreach (var ghe in gestures)
        {
            if (ghe.type == canceledResult.type)
            {
                Debug.Log(name + (ghe.listener == null ? string.Empty : ("~" + ghe.listener.name)) + ".SendGestureCanceled(" + ghe.type + ")");
                ghe.OnCanceled(canceledResult);
            }
        }
    }

    void OnDrawGizmosSelected()
    {
        foreach (var ghe in gestures)
        {
            if (ghe != null)
                ghe.SetName();
        }
        foreach (var ihe in input)
        {
            if (ihe != null)
                ihe.SetName();
        }

        // The warning is stored only when both a 2D collider and a RectTransform are absent;
        // either one counts as ready.
        if (gameObject.GetComponent<Collider2D>() == null && GetComponent<RectTransform>() == null)
            message = "MISSING 2D COLLIDER or CANVAS ELEMENTS!";
        else
            message = "All seems fine and ready to be used";
    }
}
