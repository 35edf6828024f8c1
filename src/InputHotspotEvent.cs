using UnityEngine;

/// <summary>
/// A hotspot entry: hands input results of its type to the IInputListener component of its
/// listener; with no listener or no such component nothing happens.
/// </summary>
[System.Serializable]
public class InputHotspotEvent
{
    /// <summary>The label the inspector shows for the entry.</summary>
    public string name;
    public string type;
    public GameObject listener;

    InteractionHotspot hotspot;
    IInputListener inputListener;

    public void Initialize(InteractionHotspot hotspot)
    {
        this.hotspot = hotspot;
        inputListener = listener == null ? null : listener.GetComponent<IInputListener>();
    }

    public void SetName()
    {
        name = type + (listener == null ? string.Empty : " ~ " + listener.name);
    }

    public void OnStart(InputResult result)
    {
        if (inputListener != null) inputListener.OnInputStart(hotspot, result);
    }

    public void OnUpdate(InputResult result)
    {
        if (inputListener != null) inputListener.OnInputUpdate(hotspot, result);
    }

    public void OnEnd(InputResult result)
    {
        if (inputListener != null) inputListener.OnInputEnd(hotspot, result);
    }
}
