using System;

namespace statemap {
  #region POD classes

  //
  // An EventArgs class that contains information about the state
  // change that took place.
  //
  public class StateChangeEventArgs : EventArgs {
    /// <summary>
    /// All four values are set once here and are readonly, so the event data cannot change after it
    /// is raised.
    /// </summary>
    public StateChangeEventArgs
    (string fsmName,
     string transitionType,
     State previousState,
     State newState) {
      _fsmName = fsmName;
      _transitionType = transitionType;
      _previousState = previousState;
      _newState = newState;
    }

    /// <summary>
    /// Exposed as methods rather than properties.
    /// </summary>
    public string FSMName() {
      return _fsmName;
    }

    public string TransitionType() {
      return _transitionType;
    }

    public State PreviousState() {
      return _previousState;
    }

    public State NewState() {
      return _newState;
    }

    private readonly string _fsmName;
    private readonly string _transitionType;
    private readonly State _previousState;
    private readonly State _newState;
  }

  #endregion

  #region Exception classes

  //
  // The exception the FSM throws when it detects an undefined
  // state.
  //
  public sealed class StateUndefinedException : ApplicationException {
    /// <summary>
    /// Leaves the default exception message.
    /// </summary>
    public StateUndefinedException() {
      // Do nothing.
    }

    public StateUndefinedException(string message) : base(message) {
      // Do nothing.
    }
  }

  //
  // The exception the FSM throws when it detects an undefined
  // transition.
  //
  public sealed class TransitionUndefinedException : ApplicationException {
    /// <summary>
    /// Sealed like StateUndefinedException; the message is optional.
    /// </summary>
    public TransitionUndefinedException() {
      // Do nothing.
    }

    public TransitionUndefinedException(string message) : base(message) {
      // Do nothing.
    }
  }

  #endregion
}
