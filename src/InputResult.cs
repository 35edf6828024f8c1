/// <summary>
/// An input result is active from the start; type selects the hotspot entries it reaches.
/// </summary>
public class InputResult : InteractionResult
{
    public string type;

    public InputResult(string type) : base(State.ACTIVE)
    {
        this.type = type;
    }
}
