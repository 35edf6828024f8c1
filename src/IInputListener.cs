/// <summary>
/// Receives the input results that a hotspot entry hands on.
/// </summary>
public interface IInputListener
{
    void OnInputStart(InteractionHotspot hotspot, InputResult result);
    void OnInputUpdate(InteractionHotspot hotspot, InputResult result);
    void OnInputEnd(InteractionHotspot hotspot, InputResult result);
}
