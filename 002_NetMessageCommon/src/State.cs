/// <summary>
/// A named state that StateContainer switches to by name: onExit runs on the old one, onEnter on the new one.
/// </summary>
public abstract class State
{
    public abstract string getName();

    public abstract void onEnter();

    public abstract void onExit();
}
