/*
 * An Exception subclass that passes its message string straight to the base.
 */
using System;

namespace BehaviourTree
{
    public class ParamInvalidatedException : Exception
    {
        public ParamInvalidatedException(string msg)
            : base(msg)
        { }
    }
}
