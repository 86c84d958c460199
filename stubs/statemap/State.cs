// Replacement for the SMC runtime's statemap.State: the base class of a state machine's states, here only the type that StateChangeEventArgs names.
namespace statemap
{
    public abstract class State
    {
    }
}
