/*
 * Converts between XML text and tables. XmlToDataTable reads into a named EventTable, and
 * DataToXml writes any DataTable, optionally with its schema.
 */
using System;
using System.Data;
using System.IO;
using ValnoLor.Schema;

namespace ValnoLor.Common
{
	public static class XmlConverter
	{
		public static EventTable XmlToDataTable(string xml, string tableName)
		{
			try
			{
				// An empty string returns an unnamed EventTable without parsing. A null xml fails
				// in StringReader and is wrapped like any other failure.
				if (xml == String.Empty)
					return new EventTable();

				EventTable dt = new EventTable(tableName);
				using (StringReader reader = new StringReader(xml))
				{
					dt.ReadXml(reader);
					reader.ReadToEnd();
				}

				return dt;
			}
			catch (Exception ex)
			{
				throw new Exception("XmlToDataTable failed", ex);
			}
		}

		public static string DataToXml( DataTable dt, bool includingSchema )
		{
			string xml;

			using ( StringWriter writer = new StringWriter() )
			{
				if ( includingSchema )
					dt.WriteXml( writer, XmlWriteMode.WriteSchema );
				else
					dt.WriteXml( writer );
				writer.Flush();
				xml = writer.ToString();
			}
		
			return xml;
		}
	}
}
