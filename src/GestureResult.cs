/// <summary>
/// A gesture result starts while it is still being detected; type selects the hotspot entries it
/// reaches.
/// </summary>
public class GestureResult : InteractionResult
{
    public string type;

    public GestureResult(string type) : base(State.DETECTING)
    {
        this.type = type;
    }
}
