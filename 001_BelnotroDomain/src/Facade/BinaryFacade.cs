#define CODE_ANALYSIS
using System;
using System.Diagnostics.CodeAnalysis;
using Belnotro.Domain.Interfaces;


namespace Belnotro.Domain.Facade
{
  /// <summary>
  /// Aggregate Root allowing data access to the Binary object.
  /// 
  /// Other entities do not keep references to the Binary, instead keep a reference 
  /// to the faced object directly. This allows the data context to remain for performance 
  /// reasons.
  /// 
  /// The references to other entities can change since alias objects can be replaced
  /// by actual object instances over time. The underlying Binary object stays the same throughout.
  /// </summary>
  [Serializable]
  public sealed class BinaryFacade : IDisposable
  {
    #region Fields

    // Serializable fields
    private int m_binaryId;
    private BinaryReference m_binaryData;
    private string m_name;
    private DateTime m_createDate;
    private DateTime m_modifyDate;

    // Non-serializable fields
    private bool m_isDisposed;
    private readonly object m_disposeLock = new object();

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Creates a Binary object and wraps it.
    /// </summary>
    /// <param name="binary">The Binary to encapsulate and manage.</param>
    public BinaryFacade(Interfaces.IBinary binary)
    {
      if (binary == null)
      {
        throw new ArgumentNullException("binary");
      }

      // These setters call CheckDisposed, which always passes here because a new object starts
      // undisposed.
      BinaryId = binary.BinaryId;
      // Takes its own Clone() of the source data instead of holding the source's BinaryData
      // reference.
      m_binaryData = binary.BinaryData.Clone();
      Name = binary.Name;
      CreateDate = binary.CreateDate;
      ModifyDate = binary.ModifyDate;
    }

    /// <summary>
    /// Creates a clone of the given BinaryFacade.
    /// </summary>
    /// <param name="binaryFacade">The binaryFacade to copy.</param>
    public BinaryFacade(BinaryFacade binaryFacade)
    {
      if (binaryFacade == null)
      {
        throw new ArgumentNullException("binaryFacade");
      }

      BinaryId = binaryFacade.BinaryId;
      m_binaryData = binaryFacade.BinaryData.Clone();
      Name = binaryFacade.Name;
      CreateDate = binaryFacade.CreateDate;
      ModifyDate = binaryFacade.ModifyDate;
    }

    /// <summary>
    /// BinaryId stays 0 here, and data is stored as passed rather than cloned, so the caller shares
    /// that reference.
    /// </summary>
    public BinaryFacade(string name, BinaryReference data)
    {
      if (name == null) { throw new ArgumentNullException("name"); }
      if (name.Trim().Length == 0) { throw new ArgumentException("Name cannot be an empty string", "name"); }
      if (data == null) { throw new ArgumentNullException("data"); }
      Name = name;
      m_binaryData = data;
      // A single DateTime.Now read gives both dates the same local value.
      DateTime now = DateTime.Now;
      CreateDate = now;
      ModifyDate = now;
    }
    

    /// <summary>
    /// Finalizing destructor for a BinaryFacade object
    /// </summary>
    ~BinaryFacade()
    { 
      // Do not re-create Dispose clean-up code here.
      // Calling Dispose(false) is optimal in terms of
      // readability and maintainability.
      Dispose(false);
    }

    #endregion Constructors

    #region Properties
 
    public int BinaryId
    { 
      get 
      { 
        CheckDisposed();
        return m_binaryId;
      }
      private set 
      { 
        CheckDisposed();
        m_binaryId = value;
      }
    }

    public BinaryReference BinaryData
    { 
      get 
      { 
        CheckDisposed();
        return m_binaryData;
      }
    }

    public String Name
    {
      get
      {
        CheckDisposed();
        //default return value
        if (m_name == null || m_name.Trim().Length == 0) { m_name = string.Empty; }
        return m_name;
      }
      private set
      {
        CheckDisposed();

        // A null or whitespace-only name always throws; anything else is stored trimmed, e.g. "
        // Intro " becomes "Intro".
        if (value == null || value.Trim().Length == 0)
        {
          if (value == null) { throw new ArgumentNullException("value"); }
          if (value.Trim().Length == 0) { throw new ArgumentException("Name cannot be an empty string", "value"); }       
        }
        else
        {
          m_name = value.Trim();
        }
      }
    }

    /// <summary>
    /// Gets the create date.
    /// </summary>
    /// <value>The create date.</value>
    public DateTime CreateDate 
    { 
      get 
      { 
        CheckDisposed();
        return m_createDate;
      }
      private set 
      { 
        CheckDisposed();
        m_createDate = value;
      }
    }

    /// <summary>
    /// Gets the modified date.
    /// </summary>
    /// <value>The modified date.</value>
    public DateTime ModifyDate 
    { 
      get 
      { 
        CheckDisposed();
        return m_modifyDate;
      }
      private set 
      { 
        CheckDisposed();
        m_modifyDate = value;
      }
    }

    #endregion Properties

    #region Methods

    public BinaryFacade Clone()
    {
      CheckDisposed();
      // The copy gets its own clone of the data and starts undisposed, whatever happens to this
      // instance later.
      return new BinaryFacade(this);
    }

    #endregion Methods

    #region Disposing

    private void CheckDisposed()
    {
      bool disposedCheck;

      // The flag is read under the lock, but the exception is thrown after the lock is released.
      lock (m_disposeLock)
      {
        disposedCheck = Disposed;
      }

      if (disposedCheck)
      {
        throw new ObjectDisposedException(
            "BinaryFacade",
            "Object is already disposed");
      }
    }

    /// <summary>
    /// Gets a value indicating whether the object is disposed.
    /// </summary>
    /// <value>Disposed=true/ Not Disposed=false</value>
    private bool Disposed
    {
      get
      {
        bool returnValue;
        lock (m_disposeLock)
        {
          returnValue = m_isDisposed;
        }
        return returnValue;
      }
    }

    private void Dispose(bool disposing)
    {
      lock (m_disposeLock)
      {
        // Repeated Dispose calls, or the finalizer after an explicit Dispose, do nothing once the
        // flag is set.
        if (!m_isDisposed)
        {
          ReleaseUnmanagedResources();
          // Managed references are only released from Dispose(); the finalizer passes false and
          // leaves them alone.
          if (disposing)
          {
            ReleaseManagedResources();
          }
          m_isDisposed = true;
        }
      }
    }

    #region IDisposable Members

    /// <summary>
    /// Releases the object resources.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // Finalization is no longer needed once Dispose(true) has run.
      GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// Releases resources not managed by .NET Framework.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
        Justification="For future use.")]
    [SuppressMessage("Microsoft.Design","CA1031:DoNotCatchGeneralExceptionTypes",
      Justification="Don't Throw Exceptions during dispose.")]
    private void ReleaseUnmanagedResources()
    {
    }

    /// <summary>
    /// Cleans up managed objects (IDisposables).
    /// </summary>
    [SuppressMessage("Microsoft.Design","CA1031:DoNotCatchGeneralExceptionTypes",
      Justification="Don't Throw Exceptions during dispose.")]
    private void ReleaseManagedResources()
    {
      try
      {
        if (m_binaryData != null)
        {
          // After this, BinaryData cannot be read anyway, since every getter throws
          // ObjectDisposedException.
          m_binaryData = null;
        }
      }
      catch
      {
        // intentionally blank
      }
    }

    #endregion Disposing
  }
}
