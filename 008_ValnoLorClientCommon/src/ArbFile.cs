/*
 * Reads arb rows from an XML file into an EventTable and can move every row's last bet date to
 * tomorrow; it also writes tables back out together with their schema.
 */
using System;
using System.Data;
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

			EventTable eventTable = new EventTable(tableName);

			// Any read or date error is logged, and the table is still returned, empty or partly
			// filled.
			try
			{
				eventTable.ReadXml(filename);
				if (changeLastBetDate) eventTable = SetLastBetDateToTomorrow(eventTable);
			}
			catch (Exception e)
			{
				LogEngine.Log("Common", "", "Error when trying to load arbfile " + filename + "\n" + e.Message, LogLevel.ERROR, true);
			}

			return eventTable;

		}

		public static void ExportToXML(EventTable table, string fileName)
		{
			table.WriteXml(fileName, XmlWriteMode.WriteSchema);
		}

		public static EventTable SetLastBetDateToTomorrow(EventTable arbsTable)
		{
			DateTime tomorrow = DateTime.Now.AddDays(1);

			foreach (DataRow row in arbsTable.Rows)
			{
				//date and time
				DateTime lbd = DateTime.Now;
				bool succeeded = DateTime.TryParse(row["LastBetDate"].ToString(), out lbd);

				// Only the time of day is kept: a LastBetDate of 14:30:00 on any date becomes
				// tomorrow at 14:30:00. An unparsable value gives midnight, because TryParse then
				// yields DateTime.MinValue.
				lbd = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, lbd.Hour, lbd.Minute, lbd.Second);

				row["LastBetDate"] = lbd;
				row["Created"] = DateTime.Now;
				row["Updated"] = DateTime.Now;
			}
			return arbsTable;
		}
	}
}
