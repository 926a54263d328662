/*
 * Loads an EventTable from an XML file and writes one back out with its schema. When asked, it
 * also moves each row's LastBetDate to tomorrow, keeps the time of day, and stamps Created and
 * Updated with the current time. DTD processing is prohibited and no resolver is set, so the
 * reader fetches nothing external. A load failure is logged rather than thrown, and the caller
 * gets the table in whatever state reading left it.
 */
using System;
using System.Timers;
using System.Data;
using System.Xml;
using NLog;
using LogEngine = ValnoLor.Logging.LogEngine;
using ValnoLor.Schema;

namespace ValnoLor.Common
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
            EventTable data = new EventTable(tableName);
            // Errors from reading or from the date shift land in the catch below, so a bad file
            // gives back an empty or partly filled table.
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(filename, settings))
                    data.ReadXml(reader);
                if (changeLastBetDate)
                    data = SetLastBetDateToTomorrow(data);

            }
            catch (Exception ex)
            {
                LogEngine.Log("Common", "", "Error when trying to load arbfile " + filename + "\n" + ex.Message, LogLevel.Error, true);
            }
            return data;
        }

        public static void ExportToXML(EventTable table, string fileName)
        {
            // Writing the schema lets ReadXml rebuild the column types when the file is imported
            // again.
            table.WriteXml(fileName, XmlWriteMode.WriteSchema);
        }

        static EventTable SetLastBetDateToTomorrow(EventTable arbsTable)
        {
            DateTime date = DateTime.Now.AddDays(1);
            
            DateTime dt;
            bool ok;
            foreach (DataRow row in arbsTable.Rows)
            {
                dt = DateTime.Now;
                ok = DateTime.TryParse(row["LastBetDate"].ToString(), out dt);
                 
                // A stored time of 14:30:00 becomes tomorrow at 14:30:00. If parsing fails, dt is
                // DateTime.MinValue, so the time becomes 00:00:00.
                dt = new DateTime(date.Year, date.Month, date.Day, dt.Hour, dt.Minute, dt.Second);
                row["LastBetDate"] = dt;
                row["Created"] = DateTime.Now;
                row["Updated"] = DateTime.Now;                
            }
            return arbsTable;
        }
    }
}
