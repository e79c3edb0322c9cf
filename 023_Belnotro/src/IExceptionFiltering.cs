using System;

namespace Belnotro
{
  ///<summary>
  /// Implemented by error logging modules to make it possible to
  /// cancel the writing of an exception to the log.
  ///</summary>

  public interface IExceptionFiltering
  {
    ///<summary>
    /// Raised before an exception is logged, allowing its cancellation.
    ///</summary>
    ///<remarks>
    /// A handler of this event can call
    /// <see cref="ExceptionFilterEventArgs.Dismiss"/> on the
    /// event argument to mark the error as dismissed.
    ///</remarks>

    event EventHandler<ExceptionFilterEventArgs> Filtering;
  }
}
