using UnityEngine;

/// <summary>
/// A hotspot entry: hands gesture results of its type to the IGestureListener component of its
/// listener; with no listener or no such component nothing happens.
/// </summary>
[System.Serializable]
public class GestureHotspotEvent
{
    /// <summary>The label the inspector shows for the entry.</summary>
    public string name;
    public string type;
    public GameObject listener;

    InteractionHotspot hotspot;
    IGestureListener gestureListener;

    public void Initialize(InteractionHotspot hotspot)
    {
        this.hotspot = hotspot;
        gestureListener = listener == null ? null : listener.GetComponent<IGestureListener>();
    }

    public void SetName()
    {
        name = type + (listener == null ? string.Empty : " ~ " + listener.name);
    }

    public void OnResult(GestureResult result)
    {
        if (gestureListener != null) gestureListener.OnGestureResult(hotspot, result);
    }

    public void OnRevoked(GestureResult result)
    {
        if (gestureListener != null) gestureListener.OnGestureRevoked(hotspot, result);
    }

    public void OnFinished(GestureResult result)
    {
        if (gestureListener != null) gestureListener.OnGestureFinished(hotspot, result);
    }

    public void OnCanceled(GestureResult result)
    {
        if (gestureListener != null) gestureListener.OnGestureCanceled(hotspot, result);
    }
}
