/*
 * Converts between a function call and its XML invoke form, and uses that form to measure text in
 * a Flash movie. ASFunction's string constructor reads an invoke element and its arguments
 * children into a function name and an argument array, while the other constructors build the same
 * XML from a name and arguments and keep its outer XML as Invoke. MeasureFlashText creates one
 * shared control on first use, sends it a getTextMetrics call built by ASFunction, and parses the
 * size from the reply; Dispose releases that control so the next measurement builds a new one.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using Belnotro.StoryBuilder.Resources;
using f_in_box__lib;

namespace Belnotro.StoryBuilder.Service
{
	internal class ASFunction
	{
		#region Parsing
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
		#endregion

		System.Xml.XmlDocument m_xml;
		/// <summary>
		/// Stays Unknowen when the parsed name matches no enum member; m_functionText then holds
		/// the raw name.
		/// </summary>
		ASFunctionName m_function = ASFunctionName.Unknowen;
		string m_functionText;
		object[] m_args;

		string m_outerXML = string.Empty;


		public ASFunction(string invokeXml)
		{
			string functionName = string.Empty;
			m_xml = new System.Xml.XmlDocument();
			// With no resolver, LoadXml does not fetch external resources referenced by the input.
			m_xml.XmlResolver = null;
			m_xml.LoadXml(invokeXml);

			// Only the first invoke element is read; a missing element or name attribute throws.
			functionName = m_xml.GetElementsByTagName(ElementInvoke)[0].Attributes[AttributeName].Value;
			try
			{
				// Enum.Parse is case-sensitive here, so a name differing only in case is treated
				// as unknown.
				m_function = (ASFunctionName)Enum.Parse(typeof(ASFunctionName), functionName);
			}
			catch (Exception)
			{
				m_functionText = functionName;
			}

			System.Xml.XmlNodeList args = m_xml.GetElementsByTagName(ElementArguments)[0].ChildNodes;
			m_args = new object[args.Count];
			for (int i = 0; i < m_args.Length; i++)
			{
				string elementName = args[i].Name;
				switch (elementName)
				{
					case ElementString:
						m_args[i] = args[i].InnerText;
						break;
					case ElementNumber:
						// Numbers are kept as their text, not converted to a numeric type.
						m_args[i] = args[i].InnerText;
						break;
					case ElementObject:
						m_args[i] = ParseASObject(args[i]);
						break;
					case ElementArray:
						m_args[i] = ParseASArray(args[i]);
						break;
					case ElementNull:
						m_args[i] = null;
						break;
					default:
						// An unrecognized element stores its own name, so <true/> becomes the
						// string "true".
						m_args[i] = elementName;
						break;
				}
			}
		}

		public ASFunction(ASFunctionName function) : this(function, null) {}

		public ASFunction(ASFunctionName function, object[] args)
		{
			this.m_function = function;
			this.m_args = args;

			m_xml = new System.Xml.XmlDocument();

			var invoke = m_xml.CreateElement(ElementInvoke);

			var attrName = m_xml.CreateAttribute(AttributeName);
			attrName.Value = function.ToString();
			invoke.Attributes.Append(attrName);

			m_xml.AppendChild(invoke);

			var arguments = m_xml.CreateElement(ElementArguments);

			if (args != null)
			{
				System.Xml.XmlElement element;
				foreach (object obj in args)
				{
					if (obj is System.Collections.Generic.Dictionary<string, string>)
					{
						element = ParseASObject(m_xml, obj as System.Collections.Generic.Dictionary<string, string>);
					}
					else if (obj is string[])
					{
						element = ParseASArray(m_xml, obj as string[]);
					}
					else
					{
						// Anything else, numbers included, is written as a string element; a null
						// argument gives an empty string element.
						element = m_xml.CreateElement(ElementString);
						if (obj != null)
						{
							element.InnerText = obj.ToString();
						}
					}

					arguments.AppendChild(element);
				}
			}
			else
			{
				// An empty array keeps Args and ToString working when no arguments were given.
				this.m_args = new object[0];
			}

			invoke.AppendChild(arguments);

			// The XML is captured once here, so later changes to the Args array do not alter
			// Invoke.
			m_outerXML = m_xml.OuterXml;
		}


		public ASFunctionName Function
		{
			get { return m_function; }
		}

		public string FunctionText
		{
			get
			{
				if (m_function == ASFunctionName.Unknowen)
				{
					return m_functionText; 
				}
				else
				{
					return m_function.ToString();
				}
			}
		}

		public object[] Args
		{
			get { return m_args; }
		}

		public string Invoke
		{
			get { return m_outerXML; }
		}

		/// <summary>
		/// Lists arguments with a leading space each, so f with "a" and null gives "f( a, null)".
		/// </summary>
		public override string ToString()
		{
			var textValue = new System.Text.StringBuilder(FunctionText);
			textValue.Append("(");

			for (int i = 0; i < m_args.Length; i++)
			{
				textValue.Append(" ");
				if (m_args[i] == null)
				{
					textValue.Append(ElementNull);
				}
				else
				{
					textValue.Append(m_args[i].ToString());
				}

				if (i < m_args.Length - 1)
				{
					textValue.Append(",");
				}
			}

			textValue.Append(")");

			return textValue.ToString();
		}

		public static System.Collections.Generic.Dictionary<string, string> ParseASObject(System.Xml.XmlNode objectNode)
		{
			var properties = objectNode.ChildNodes;
			var obj = new System.Collections.Generic.Dictionary<string, string>(properties.Count);
			foreach (System.Xml.XmlNode prop in properties)
			{
				// A repeated id makes Dictionary.Add throw, and a property without an id attribute
				// throws too.
				obj.Add(prop.Attributes[AttributeId].Value, prop.InnerText);
			}

			return obj;
		}

		public static System.Xml.XmlElement ParseASObject(System.Xml.XmlDocument xml, System.Collections.Generic.Dictionary<string, string> properties)
		{
			var obj = xml.CreateElement(ElementObject);

			foreach (System.Collections.Generic.KeyValuePair<string, string> prop in properties)
			{
				var propElement = xml.CreateElement(ElementProperty);

				var attId = xml.CreateAttribute(AttributeId);
				attId.Value = prop.Key;
				propElement.Attributes.Append(attId);

				var strElement = xml.CreateElement(ElementString);
				strElement.InnerText = prop.Value;

				propElement.AppendChild(strElement);
				obj.AppendChild(propElement);
			}

			return obj;
		}

		public static string[] ParseASArray(System.Xml.XmlNode objectNode)
		{
			var properties = objectNode.ChildNodes;
			string[] obj = new string[properties.Count];
			foreach (System.Xml.XmlNode prop in properties)
			{
				// Ids are used as indexes: an id at or beyond the child count throws, and skipped
				// ids leave null entries. The value is read from the first child, the wrapped
				// value element.
				obj[int.Parse(prop.Attributes[AttributeId].Value)] = prop.FirstChild.InnerText;
			}

			return obj;
		}

		public static System.Xml.XmlElement ParseASArray(System.Xml.XmlDocument xml, string[] array)
		{
			var arr = xml.CreateElement(ElementArray);

			for (int i = 0; i < array.Length; i++)
			{
				var propElement = xml.CreateElement(ElementProperty);

				var attId = xml.CreateAttribute(AttributeId);
				// The index is written as the id, matching what the array reader expects.
				attId.Value = i.ToString();
				propElement.Attributes.Append(attId);

				var strElement = xml.CreateElement(ElementString);
				strElement.InnerText = array[i];

				propElement.AppendChild(strElement);
				arr.AppendChild(propElement);
			}

			return arr;
		}
	}

	/// <summary>
	/// Used for accessing services defined in Belnotro.StoryBuilder library.
	/// </summary>
	public static class UtilService
	{
		/// <summary>
		/// Shared by all measurements until Dispose clears it.
		/// </summary>
		static f_in_box__control sm_flashControl;


		#region Text Styling

		// Measures the given text given the specified font styling,
		// returns Size(0, 0) on error.
		public static Size MeasureFlashText(string text, Model.Font font, int maxWidth)
		{
			if (sm_flashControl == null)
			{
				Assembly.GetCallingAssembly().GetManifestResourceStream("TextMeasure.swf");
				sm_flashControl = new f_in_box__control();
				sm_flashControl.LoadMovieFromStream(0, new MemoryStream(Resources.Resources.TextMeasure));
			}

			// Booleans are lowercased to "true" or "false"; maxWidth travels as text inside a
			// string element.
			object[] param = 
			{
				font.FontFamily,
				font.Bold.ToString().ToLower(),
				font.Italic.ToString().ToLower(),
				font.Size.ToString(),
				text,
				maxWidth
			};

			string height_width = sm_flashControl.FlashMethod_CallFunction(new ASFunction(ASFunctionName.getTextMetrics, param).Invoke);

			// The reply is expected as <string>WxH</string>: the first number becomes Width, the
			// second Height, e.g. "<string>120x40</string>" gives 120 by 40.
			string[] s = height_width.Split('x');
			Size size = new Size(
				int.Parse(s[0].Replace("<string>", "")),
				int.Parse(s[1].Replace("</string>", "")));
			// Widens by one eighth with integer division, then caps at maxWidth: 120 becomes 135,
			// or 100 when maxWidth is 100.
			size.Width = Math.Min(size.Width + (size.Width / 8), maxWidth);
			return size;
		}

		#endregion


		public static void Dispose()
		{
			if (sm_flashControl != null)
			{
				try
				{
					// Errors from the control are swallowed, and the field is cleared in any case
					// so the next measurement creates a fresh control.
					sm_flashControl.Dispose();
				}
				catch { }
				finally
				{
					sm_flashControl = null;
				}
			}
		}
	}
}
