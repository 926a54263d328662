/*
 * Reads and writes arb tables as XML and can move every row's LastBetDate to the next day. The
 * import overloads default the table name to "Arbs" and turn the date shift off. Export writes the
 * schema with the data.
 */
using System;
using System.Data;
using System.Linq;
using ValnoLor.Logging;
using ValnoLor.Schema;

namespace ValnoLor.Client.Common
{
	public class ArbFile
	{
		public static EventTable ImportFromXML(string filename)
		{
			return ImportFromXML(filename, "Arbs");
		}
		public static EventTable ImportFromXML(string filename, string tableName)
		{
			return ImportFromXML(filename, tableName, false);
		}

		public static EventTable ImportFromXML(string filename, string tableName, bool changeLastBetDate)
		{
			EventTable result = new EventTable(tableName);

			try
			{
				result.ReadXml(filename);
				
				if (changeLastBetDate)
					result = SetLastBetDateToTomorrow(result);
			}
			catch (Exception x)
			{
                // Any failure, in reading or in shifting dates, is logged and not rethrown, and
                // the table object is still returned.
                LogEngine.Log("Common", "", "Error when trying to load arbfile " + filename + "\n" + x.Message, LogLevel.Fatal, true);
			}

			return result;
		}

		public static void ExportToXML(EventTable table, string fileName)
		{
			table.WriteXml(fileName, XmlWriteMode.WriteSchema);
		}


		public static EventTable SetLastBetDateToTomorrow(EventTable arbsTable)
		{
			DateTime date = DateTime.Now.AddDays(1);

			foreach (var row in arbsTable.Rows.Cast<DataRow>())
			{
				var d = DateTime.Now;
				var parseSucceeded = DateTime.TryParse(row["LastBetDate"].ToString(), out d);

				// Keeps the time of day but uses tomorrow's date, so 14:30:00 becomes tomorrow at
				// 14:30:00. If parsing failed, TryParse left d at DateTime.MinValue, so the time
				// becomes midnight.
				d = new DateTime(date.Year, date.Month, date.Day, d.Hour, d.Minute, d.Second);

				row["LastBetDate"] = d;
				row["Created"] = DateTime.Now;
				row["Updated"] = DateTime.Now;
			}

			return arbsTable;
		}

	}
}
