// Stand-in for the external program XMLValidator.exe, which SclValidator (Siemens.Fenbelia.IEC61850Logic, Helpers) starts to
// check an SCL file against a schema before the file is loaded. Command line as SclValidator builds it:
//   XMLValidator.exe -v=always -n -s -f -x=<schema.xsd> -e="<errors file>" -l=<culture> "<file>"
// -v, -n, -s and -f (validate always, namespaces, schema, full checking) name what this program always does.
// The file is validated with System.Xml.Schema; each error goes into the errors file as one block:
// the message, a line with file, line and column, then an empty line (SclValidator reads the file back
// line by line and the import reports each block). The errors file is always written, empty when valid.
// Exit code: 0 = valid, 1 = invalid or not checked (schema or file unreadable; the reason is in the
// errors file).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Schema;

namespace XMLValidator
{
	public static class Program
	{
		const int Valid = 0;
		const int Invalid = 1;

		public static int Main(string[] args)
		{
			string schema = null;
			string errorFile = null;
			string file = null;
			ArrayList errors = new ArrayList();

			foreach (string arg in args)
			{
				if (arg.StartsWith("-x="))
					schema = arg.Substring(3);
				else if (arg.StartsWith("-e="))
					errorFile = arg.Substring(3);
				else if (arg.StartsWith("-l="))
					SetCulture(arg.Substring(3));
				else if (!arg.StartsWith("-"))
					file = arg;
			}

			int result = Validate(file, schema, errors);
			WriteErrors(errorFile, errors);
			return result;
		}

		/// <summary>
		/// Validates file against schema; adds one entry (message, location) per error to errors.
		/// </summary>
		private static int Validate(string file, string schema, ArrayList errors)
		{
			XmlSchemaSet schemas = new XmlSchemaSet();
			try
			{
				schemas.Add(null, schema);
				schemas.Compile();
			}
			catch (Exception e)
			{
				errors.Add(new string[] { "The schema " + schema + " could not be read: " + e.Message });
				return Invalid;
			}

			XmlReaderSettings settings = new XmlReaderSettings();
			settings.ValidationType = ValidationType.Schema;
			settings.Schemas = schemas;
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.ValidationEventHandler += delegate (object sender, ValidationEventArgs e)
			{
				errors.Add(new string[] { e.Message, Location(file, e.Exception.LineNumber, e.Exception.LinePosition) });
			};

			try
			{
				using (XmlReader reader = XmlReader.Create(file, settings))
				{
					bool root = true;
					while (reader.Read())
					{
						// A root the schema does not declare is not always reported by the reader (it may only be
						// skipped without validation), so it is checked here.
						if (root && reader.NodeType == XmlNodeType.Element)
						{
							root = false;
							if (errors.Count == 0 && !schemas.GlobalElements.Contains(new XmlQualifiedName(reader.LocalName, reader.NamespaceURI)))
							{
								IXmlLineInfo info = (IXmlLineInfo)reader;
								errors.Add(new string[] { "The root element '" + reader.Name + "' (namespace '" + reader.NamespaceURI + "') is not declared in the schema " + schema,
									Location(file, info.LineNumber, info.LinePosition) });
							}
						}
					}
				}
			}
			catch (XmlException e)
			{
				errors.Add(new string[] { e.Message, Location(file, e.LineNumber, e.LinePosition) });
			}
			catch (Exception e)
			{
				errors.Add(new string[] { "The file " + file + " could not be read: " + e.Message });
			}

			return errors.Count == 0 ? Valid : Invalid;
		}

		private static string Location(string file, int line, int column)
		{
			return "  File: " + file + ", line " + line + ", column " + column;
		}

		private static void SetCulture(string name)
		{
			if (name.Length == 0)
				return;
			try
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
			}
			catch (CultureNotFoundException)
			{
			}
		}

		/// <summary>
		/// Writes the error blocks to the errors file (its folder is created when missing)
		/// </summary>
		private static void WriteErrors(string errorFile, ArrayList errors)
		{
			StringBuilder text = new StringBuilder();
			foreach (string[] error in errors)
			{
				foreach (string line in error)
					text.AppendLine(line);
				text.AppendLine();
			}

			string folder = Path.GetDirectoryName(Path.GetFullPath(errorFile));
			if (!Directory.Exists(folder))
				Directory.CreateDirectory(folder);
			File.WriteAllText(errorFile, text.ToString(), Encoding.UTF8);
		}
	}
}
