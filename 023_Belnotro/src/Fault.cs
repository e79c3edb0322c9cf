/*
 * Captures an exception as a serializable fault record. The exception constructor takes type name,
 * message and source from the innermost exception, the full text from the outer one, and adds host
 * name, current user and local time. String getters turn null into empty through Mask.NullString,
 * but ToXElement writes the raw fields, so unset values drop their attributes. MachineId is stored
 * as text and parsed back on each read. A SystemInformation snapshot, when assigned, is appended
 * as a nested element.
 */
using System;
using System.Xml.Linq;
using System.Xml;
using System.Xml.Serialization;
using Belnotro.InfoCollector;

namespace Belnotro {
  [Serializable()]
  public sealed class Fault : ICloneable {
    /// <summary>
    /// Assigned once per instance by the default constructor; a clone made through ICloneable keeps
    /// the same id.
    /// </summary>
    private readonly Guid m_errorId;
    private readonly Exception m_exception;
    private String m_applicationName;
    private String m_hostName;
    private String m_typeName;
    private String m_source;
    private String m_message;
    private String m_machineId;
    private String m_detail;
    private String m_user;
    private DateTime m_time;

    public Fault() {
      // Starts as the string form of Guid.Empty rather than null, so the MachineId attribute is
      // written even if the setter is never called.
      m_machineId = Guid.Empty.ToString();
      m_errorId = Guid.NewGuid();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Fault"/> class
    /// based on a given exception instance.
    /// </summary>
    /// <param name="exception">The exception from which the fault is populated.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="exception"/> is <see langword="null"/>.
    /// </exception>

    public Fault(Exception exception) : this() {
      if ( exception == null )
        throw new ArgumentNullException("exception");

      m_exception = exception;

      // GetBaseException walks InnerException to the innermost one: for a wrapper around an
      // IOException, type, message and source come from the IOException, while Detail below keeps
      // the whole chain.
      Exception baseException = exception.GetBaseException();

      m_hostName = Environment.MachineName;
      m_typeName = baseException.GetType().FullName;
      m_message = baseException.Message;
      m_source = baseException.Source;
      m_detail = exception.ToString();
      // Identity.Name may be null; it is stored as empty instead.
      m_user = Mask.NullString(System.Threading.Thread.CurrentPrincipal.Identity.Name);
      // Local time; WriteXmlAttributes converts it to UTC when writing TimeUtc.
      m_time = DateTime.Now;
    }

    public Guid ErrorId { get { return m_errorId; } }

    public Exception Exception { get { return m_exception; } }

    public String ApplicationName {
      get { return Mask.NullString(m_applicationName); }
      set { m_applicationName = value; }
    }

    public String HostName {
      get { return Mask.NullString(m_hostName); }
      set { m_hostName = value; }
    }

    public String ExceptionTypeName {
      get { return Mask.NullString(m_typeName); }
      set { m_typeName = value; }
    }

    public String Source {
      get { return Mask.NullString(m_source); }
      set { m_source = value; }
    }

    public String Message {
      get { return Mask.NullString(m_message); }
      set { m_message = value; }
    }

    public Guid MachineId {
      get {
        // Null, empty or whitespace-only text yields Guid.Empty without trying to parse.
        if ( m_machineId == null || m_machineId.Trim().Length == 0 ) {
          return Guid.Empty;
        }

        Guid machineId = Guid.Empty;

        // Text that is not a valid Guid, such as "abc", raises FormatException, which is swallowed
        // so the getter returns Guid.Empty.
        try {
          machineId = new Guid(m_machineId);
        }
        catch ( FormatException ) {
        }

        return machineId;
      }
      set { m_machineId = value.ToString(); }
    }

    public String Detail {
      get { return Mask.NullString(m_detail); }
      set { m_detail = value; }
    }

    public String User {
      get { return Mask.NullString(m_user); }
      set { m_user = value; }
    }

    public DateTime Time {
      get { return m_time; }
      set { m_time = value; }
    }

    public string OperatingSystem { get; set; }
    public string Version { get; set; }

    /// <summary>
    /// Gives the message only, empty when none was set.
    /// </summary>
    public override String ToString() {
      return this.Message;
    }

    public SystemInformation SystemInformation { get; set; }

    public XElement ToXElement() {
      XElement result = new XElement("error");
      WriteXmlAttributes(result);
      return result;
    }


    private void WriteXmlAttributes(XElement element) {
      if ( element == null )
        throw new ArgumentNullException("element");

      element.SetAttributeValue("ErrorId", m_errorId.ToString());
      // SetAttributeValue removes the attribute when given null, so null fields simply do not
      // appear in the element.
      element.SetAttributeValue("ApplicationName", m_applicationName);
      element.SetAttributeValue("HostName", m_hostName);
      element.SetAttributeValue("ExceptionType", m_typeName);
      element.SetAttributeValue("Message", m_message);
      element.SetAttributeValue("MachineId", m_machineId);
      element.SetAttributeValue("Source", m_source);
      element.SetAttributeValue("User", m_user);
      element.SetAttributeValue("Version", Version);
      element.SetAttributeValue("OperatingSystem", OperatingSystem);
      // DateTime.MinValue is the default left by the parameterless constructor, so it is treated
      // as unset and TimeUtc is omitted.
      if ( m_time != DateTime.MinValue ) {
        element.SetAttributeValue("TimeUtc", XmlConvert.ToString(m_time, XmlDateTimeSerializationMode.Utc));
      }
      // Detail goes in a child element rather than an attribute; a null detail means no such
      // element.
      element.SetElementValue("Detail", m_detail);

      if ( SystemInformation != null ) {
        element.Add(SystemInformation.ToXElement());
      }
    }

    /// <summary>
    /// Shallow copy: the clone shares the Exception and SystemInformation references and the
    /// ErrorId.
    /// </summary>
    object ICloneable.Clone() {
      return this.MemberwiseClone();
    }
  }
}
