/*
 * Represents one script call exchanged between C# and an ActionScript 2.0 movie as XML: an invoke
 * element with a name attribute, holding an arguments element. The string constructor parses such
 * XML into a function name and an array of C# arguments. The other constructors build the XML from
 * a name and arguments and cache its text for Invoke. Argument values map both ways through the
 * static helpers. A Dictionary<string,string> matches an object element of id-keyed property
 * children, and a string array matches an array element whose property ids are indexes. Names not
 * in ASFunctionName are kept as text, with Function set to Unknowen.
 */
using System;
using System.Xml;
using System.Text;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Belnotro.DesignCenter.PageEditor
{
	public class ASFunction
	{
		#region Script Method Names

		/// <summary>
		/// A list of all possible script calls between C# and AS2.0.
		/// </summary>
		public enum ASFunctionName
		{
			// C#->AS
			AS_init,
			AS_dispose,
			AS_createComponent,
			AS_createGroup,
            AS_updateKnownComponentProperty,
			AS_createComponentProperty,
			AS_createComponentPropertiesComplete, //NEW, indicates all createComponentProperty(s) have been sent
			AS_pageLoadComplete,
            AS_updateComponentProperty,
			AS_deleteGroup,
			AS_destroyComponent,
			AS_loadFont,
            AS_replaceSelection,
            AS_addToSelection,
            AS_removeFromSelection,
            AS_deselectAll,
            AS_bringToFront,
            AS_sendToBack,
            AS_bringForward,
            AS_sendBackward,
            AS_updateImage,
			AS_editorResized,
			AS_showGrid,
			AS_gridColor,
			AS_gridSpacing,
			AS_addComponentsToStage,
			AS_setAspectRatio,
            AS_updateComponentDepth,
			AS_updateAppearance,
            AS_componentSnapshot,
			AS_getCurrentTime,
			AS_rightClick,

			// NEW: for connectivity cycle
			AS_reconnect, // connectivity restored, call reconnectcomplete
			AS_disconnect, // connectivity lost, call disconnectcomplete

			AS_showTheme, // NEW for SWF preview with theme
			AS_hideTheme, // NEW for SWF preview with theme

			AS_reload, // NEW force a reload, used by OfflineDesigner Reset

			AS_preloadImage, //cache images

            AS_timeLine,

            AS_fonts,

			// AS->C#
			CS_loadComplete,
			CS_disposeComplete,
			CS_createComponentComplete,
			CS_updateKnownComponentProperty,
			CS_updateComponentProperty,
            CS_replaceSelection,
            CS_addToSelection,
			CS_cut,
			CS_copy,
			CS_paste,
			CS_delete,
            CS_removeFromSelection,
            CS_deselectAll,
			CS_fontLoadComplete,
			CS_updateImage,
			CS_reorderControls,
			CS_enterEditMode,
			CS_exitEditMode,
			CS_saveAs,
			CS_doubleClick,
			CS_editVideo,
			CS_updateComponentDepth,

			// NEW
			CS_startKnownPropertyUpdate,  // these 3 messages bookend the
			CS_endKnownPropertyUpdate,    // updateKnownComponentProperty() calls for
                                          // the currently selection region to prevent
                                          // an update event from firing when checkboxes
                                          // are checked, color palettes selected.  Only one
                                          // update event should be fired for these updates.
			CS_align,  // aligns currently selection region to the nearest 10px.
            CS_setPageDuration,
			CS_startMultiUpdate, //Moves and Resizes
			CS_endMultiUpdate,  //Moves and Resizes

			CS_selectedClicked,

            CS_selectRange,

            CS_timeLine,

			// Group API
			CS_createGroup,
			CS_deleteGroup,

			CS_fonts,

			/// <summary>
			/// Fallback for names the enum does not list; FunctionText then returns the stored name
			/// instead.
			/// </summary>
			Unknowen
		}

		#endregion

		/// <summary>
		/// Element and attribute names of the invoke XML, shared by parsing and building.
		/// </summary>
		private const string ElementInvoke = "invoke";
		private const string ElementArguments = "arguments";
		private const string ElementObject = "object";
		private const string ElementString = "string";
		private const string ElementNumber = "number";
		private const string ElementArray = "array";
		private const string ElementNull = "null";

		private const string ElementProperty = "property";
		private const string ElementWrapper = "elementWrapper";

		private const string AttributeName = "name";
		private const string AttributeId = "id";
		private const string AttributeChildren = "children";

        private XmlDocument m_xml;
        // The AS function name enum value if a known function, otherwise Unknowen
		private ASFunctionName m_function = ASFunctionName.Unknowen;
		// The AS function name string value if unknown function
		private string m_functionText;

		// All parsed C# arguments
		private object[] m_args;

		// The outer XML of this ASFunction
        private string m_outerXML = string.Empty;

        /// <summary>
        /// Parses incoming invoke XML, and malformed text throws from LoadXml. The cached outer XML
        /// is not set here, so Invoke returns an empty string for a parsed call.
        /// </summary>
        public ASFunction(string invokeXml)
		{
			string name = string.Empty;

			m_xml = new XmlDocument();
			// With no resolver, external resources referenced by the incoming XML are not loaded.
			m_xml.XmlResolver = null;
			
			m_xml.LoadXml(invokeXml);

            // Only the first invoke element is read; if it or its name attribute is missing, an
            // exception is thrown.
            name = m_xml.GetElementsByTagName(ElementInvoke)[0].Attributes[AttributeName].Value;

			try
			{
				// Enum.Parse is case-sensitive here, so "as_init" fails. A failure leaves Function
				// as Unknowen and stores the raw name.
				m_function = (ASFunctionName)Enum.Parse(typeof(ASFunctionName), name);
			}
			catch (Exception)
			{
				m_functionText = name;
			}

			// Parse arguments
			XmlNodeList xnl = m_xml.GetElementsByTagName(ElementArguments)[0].ChildNodes;
			// Each child of the first arguments element gives one argument, in document order.
			m_args = new object[xnl.Count];

			for (int i = 0; i < m_args.Length; i++)
			{
				string value = xnl[i].Name;

				switch (value)
				{
					case ElementString:
						m_args[i] = xnl[i].InnerText;
						break;
					// Numbers stay as their text; no numeric conversion is done.
					case ElementNumber:
						m_args[i] = xnl[i].InnerText;
						break;
					case ElementObject:
						// Object
						m_args[i] = ParseASObject(xnl[i]);
						break;
					case ElementArray:
						m_args[i] = ParseASArray(xnl[i]);
						break;
					case ElementNull:
						m_args[i] = null;
						break;
					default:
						// Other elements give their own tag name, so an empty true element yields
						// the string "true".
						m_args[i] = value;
						break;
				}
			}
        }

        /// <summary>
        /// With no arguments, the XML gets an empty arguments element and Args an empty array.
        /// </summary>
        public ASFunction(ASFunctionName function) : this(function, null) { }

		/// <summary>
		/// A call to a function the enumeration does not list, such as the video player movie's;
		/// Function is then Unknowen and FunctionText the name.
		/// </summary>
		public ASFunction(string function, params object[] args) : this(ASFunctionName.Unknowen, args)
		{
			// The chained constructor wrote "Unknowen" as the name, so the real name is written
			// over it and the cached XML is rebuilt.
			m_functionText = function;
			m_xml.DocumentElement.SetAttribute(AttributeName, function);
			m_outerXML = m_xml.OuterXml;
		}

		/// <summary>
		/// Builds the invoke XML. Args keeps the caller's original objects, while the XML holds
		/// their string forms.
		/// </summary>
		public ASFunction(ASFunctionName function, object[] args)
        {
            m_function = function;
            m_args = args;

			m_xml = new XmlDocument();

			XmlElement xeRoot = m_xml.CreateElement(ElementInvoke);
			XmlAttribute xaName = m_xml.CreateAttribute(AttributeName);

			xaName.Value = function.ToString();
			xeRoot.Attributes.Append(xaName);
			m_xml.AppendChild(xeRoot);

			XmlElement xeArguments = m_xml.CreateElement(ElementArguments);
            if (args != null)
            {
                foreach (object o in args)
                {
					XmlElement xe;

                    if (o is Dictionary<string, string>)
                    {
                        //Object
						xe = ParseASObject(m_xml, o as Dictionary<string,string>);
                    }
                    else if (o is string[])
                    {
						xe = ParseASArray(m_xml, o as string[]);
                    }
                    else
                    {
						// Everything else becomes a string element holding ToString(). A null
						// argument gives an empty string element, which parses back as an empty
						// string rather than null.
						xe = m_xml.CreateElement(ElementString);
						if (o != null) xe.InnerText = o.ToString();
                    }

					xeArguments.AppendChild(xe);
                }
            }
            else
            {
                // A null argument list is stored as an empty array, so ToString and callers can
                // loop over Args.
                m_args = new object[0];
            }

			xeRoot.AppendChild(xeArguments);

			// Only the constructors change the document, and each one recaches this text
			// afterwards.
			m_outerXML = m_xml.OuterXml;
        }

        /// <summary>
        /// The AS method name enum value
        /// </summary>
        public ASFunctionName Function
        {
            get { return m_function; }
        }

		/// <summary>
		/// The AS method name
		/// </summary>
		public string FunctionText
		{
			get { return m_function != ASFunctionName.Unknowen ? m_function.ToString() : m_functionText; }
		}

        /// <summary>
        /// The arguments or parameters to the AS method
        /// </summary>
        public object[] Args
        {
            get { return m_args; }
        }

        /// <summary>
        /// Returns and xml-encoded string
        /// </summary>
        public string Invoke
		{
			get { return m_outerXML; }
        }

        public override string ToString()
        {
			// Renders a form such as AS_init( a, null) for the arguments "a" and null: each
			// argument is preceded by a space, and arguments are separated by commas.
			StringBuilder sb = new StringBuilder(FunctionText);
            sb.Append("(");

            for (int x = 0; x < m_args.Length; x++)
            {
                sb.Append(" ");

                if (m_args[x] == null)
                {
                    sb.Append(ElementNull);
                }
                else if (m_args[x] is object[])
                {
                    // Arrays, including the string arrays parsed from array elements, show as
                    // String[ ... ] with their items listed the same way.
                    sb.Append("String[");

                    object[] array = m_args[x] as object[];
                    
                    for (int i = 0; i < array.Length; i++)
                    {
                        sb.Append(" ");
                        
                        if (array[i] == null)
                        {
                            sb.Append(ElementNull);
                        }
                        else
                        {
                            sb.Append(array[i].ToString());
                        }

                        if (i < array.Length - 1)
                        {
                            sb.Append(",");
                        }
					}
                    
                    sb.Append("]");
                }
                else
                {
					sb.Append(m_args[x].ToString());
                }

                if (x < m_args.Length - 1)
                {
                    sb.Append(",");
                }
            }

            sb.Append(")");
            return sb.ToString();
        }

		public static Dictionary<string, string> ParseASObject(XmlNode objectNode)
        {
			XmlNodeList xnl = objectNode.ChildNodes;
			Dictionary<string, string> dictionary = new Dictionary<string, string>(xnl.Count);
            foreach (XmlNode xn in xnl)
            {
				// Keys come from each child's id attribute and values from its full inner text. A
				// repeated id throws from Dictionary.Add, and a missing id also throws.
				dictionary.Add(xn.Attributes[AttributeId].Value, xn.InnerText);
            }
            return dictionary;
        }

		/// <summary>
		/// Produces object, then property with id, then string for each entry. The element is
		/// created in the given document but left for the caller to append.
		/// </summary>
		public static XmlElement ParseASObject(XmlDocument xml, Dictionary<string, string> properties)
		{
			XmlElement xeObject = xml.CreateElement(ElementObject);

			foreach (KeyValuePair<string, string> kvp in properties)
			{
				XmlElement xeProperty = xml.CreateElement(ElementProperty);
				XmlAttribute xaId = xml.CreateAttribute(AttributeId);

				xaId.Value = kvp.Key;
				xeProperty.Attributes.Append(xaId);

				XmlElement xeString = xml.CreateElement(ElementString);
				xeString.InnerText = kvp.Value;

				xeProperty.AppendChild(xeString);
				xeObject.AppendChild(xeProperty);
			}

			return xeObject;
		}

		public static string[] ParseASArray(XmlNode objectNode)
		{
			XmlNodeList xnl = objectNode.ChildNodes;
			string[] array = new string[xnl.Count];
			foreach (XmlNode xn in xnl)
			{
				// Ids index an array sized by the child count, so they must run from 0 to count-1.
				// Ids 1 and 0 with texts b and a give {"a","b"}; an id equal to the count throws,
				// and a repeated id leaves a slot null.
				array[int.Parse(xn.Attributes[AttributeId].Value)] = xn.FirstChild.InnerText;
			}
			return array;
		}

		public static XmlElement ParseASArray(XmlDocument xml, string[] array)
		{
			XmlElement xeArray = xml.CreateElement(ElementArray);

			for (int i = 0; i < array.Length; i++)
			{
				// Each item's position is written as its id, the form the parsing overload reads
				// back.
				XmlElement xeProperty = xml.CreateElement(ElementProperty);
				XmlAttribute xaId = xml.CreateAttribute(AttributeId);

				xaId.Value = i.ToString();
				xeProperty.Attributes.Append(xaId);

				XmlElement xeString = xml.CreateElement(ElementString);
				xeString.InnerText = array[i];

				xeProperty.AppendChild(xeString);
				xeArray.AppendChild(xeProperty);
			}

			return xeArray;
		}
    }
}
