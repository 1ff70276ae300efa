using System;

namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Holds a state value, supports implicit conversion to and from it
    /// </summary>
    public class ObjectLock<T>
    {
        private T state;

        /// <summary>
        /// Creates the holder with the initial state, supports implicit type conversion.
        /// </summary>
        /// <param name="initialState">Value - for implicit assignment</param>
        public ObjectLock(T initialState)
        {
            state = initialState;
        }

        /// <summary>
        /// Gets/Sets the held state
        /// </summary>
        public T State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Implcit conversion to object lock!
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator ObjectLock<T>(T value)
        {
            return new ObjectLock<T>(value);
        }

        /// <summary>
        /// Implicit conversion of object to the held state
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator T(ObjectLock<T> value) =>
            value.State;

        public override string ToString()
        {
            // For a null state this returns the text "<null>" instead of throwing.
            if (State == null)
            {
                return "<null>";
            }

            return State.ToString();
        }
    }


    public class BoolLock : ObjectLock<Boolean>
    {
        public BoolLock() : this(false)
        { }

        public BoolLock(bool initialState) : base(initialState)
        { }

        /// <summary>
        /// This operator lets a plain bool be assigned to a BoolLock, where the base operator would
        /// produce an ObjectLock&lt;bool&gt;.
        /// </summary>
        public static implicit operator BoolLock(bool value)
        {
            return new BoolLock(value);
        }
    }
}
