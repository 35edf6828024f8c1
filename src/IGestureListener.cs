/// <summary>
/// Receives the gesture results that a hotspot entry hands on.
/// </summary>
public interface IGestureListener
{
    void OnGestureResult(InteractionHotspot hotspot, GestureResult result);
    void OnGestureRevoked(InteractionHotspot hotspot, GestureResult result);
    void OnGestureFinished(InteractionHotspot hotspot, GestureResult result);
    void OnGestureCanceled(InteractionHotspot hotspot, GestureResult result);
}
