using global::System;

namespace Belnotro
{
    ///<summary>
    /// Provides data for the <see cref="IExceptionFiltering.Filtering"/> event.
    ///</summary>
    ///<remarks>
    /// The event handler can optionally call the <see cref="Dismiss"/> method
    /// to signal that the error has been handled and so no further processing
    /// of it is necessary.
    ///</remarks>

    [ Serializable() ]
    public sealed class ExceptionFilterEventArgs : EventArgs
    {
        /// <summary>
        /// The exception is never null, because the constructor rejects null.
        /// </summary>
        private readonly Exception _exception;
        /// <summary>
        /// NonSerialized, so after the args are serialized and read back, Context is null.
        /// </summary>
        [ NonSerialized()] private readonly Object _context;
        /// <summary>
        /// Starts false. Dismiss only ever sets it to true, so once a handler dismisses the error,
        /// no later handler can undo it.
        /// </summary>
        private Boolean _dismissed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionFilterEventArgs"/> class
        /// for a particular exception and context.
        /// </summary>

        public ExceptionFilterEventArgs(Exception exception, Object context)
        {
            // The context may be null; only the exception is required.
            if (exception == null)
                throw new ArgumentNullException("exception");

            _exception = exception;
            _context = context;
        }

        /// <summary>
        /// Gets the <see cref="Exception"/> being logged.
        /// </summary>

        public Exception Exception { get { return _exception; } }

        /// <summary>
        /// Gets the context object that was provided, or null if none was provided.
        /// </summary>

        public Object Context { get { return _context; } }

        /// <summary>
        /// Gets a value indicating whether the error being logged has been
        /// dismissed from further processing.
        /// </summary>

        public Boolean Dismissed { get { return _dismissed; } }

        ///<summary>
        /// Marks the error as being dismissed from further processing.
        ///</summary>

        public void Dismiss() { _dismissed = true; }
    }
}
