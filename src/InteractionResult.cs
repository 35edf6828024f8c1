/// <summary>
/// Base for interaction results that hold one of four lifecycle states; a subclass sets the first
/// state at construction, and the Set methods change it without checking the transition. HasResults
/// is true while active or finished and HasEnded is true when finished or canceled, so a finished
/// result counts for both.
/// </summary>
public class InteractionResult
{
    public enum State
    {
        DETECTING,
        ACTIVE,
        FINISHED,
        CANCELED,
    }

    protected State state;

    protected InteractionResult(State startState)
    {
        state = startState;
    }

    public void SetCanceled() { state = State.CANCELED; }
    public void SetFinished() { state = State.FINISHED; }
    public void SetActive() { state = State.ACTIVE; }

    public bool IsDetecting() { return state == State.DETECTING; }
    public bool IsActive()   { return state == State.ACTIVE; }
    public bool IsFinished()   { return state == State.FINISHED; }
    public bool IsCanceled()   { return state == State.CANCELED; }

    public bool HasResults() { return IsActive() || IsFinished(); }
    public bool HasEnded() { return IsCanceled() || IsFinished(); }
}
