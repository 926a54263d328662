/*
 * Holds WebRequestStatsEntry values as DataTable rows, with one typed column for each entry
 * property.
 */
using System;
using System.Data;

namespace ValnoLor.Schema
{
    [SerializableAttribute]
    [System.ComponentModel.DesignerCategory("Code")]
    public class WebRequestStatsTable : DataTable
    {
        /// <summary>
        /// Set on the table as a whole rather than as a column, so no row carries it.
        /// </summary>
        public DateTime Timestamp { get; set; }

        public WebRequestStatsTable()
        {
            Columns.Add("RequestId", typeof(string));
            Columns.Add("Bookmaker", typeof(string));
            Columns.Add("RequestType", typeof(string));
            Columns.Add("SlaveName", typeof(string));
            Columns.Add("ProxyName", typeof(string));
            Columns.Add("Succeeded", typeof(bool));
            Columns.Add("GetMilliseconds", typeof(long));
            Columns.Add("ParseMilliseconds", typeof(long));
            Columns.Add("ExceptionType", typeof(string));
            Columns.Add("ExceptionDetail", typeof(string));
        }

        /// <summary>
        /// Rows.Add fills columns by position, so this value order must follow the column order set
        /// in the constructor, and a changed column needs both places edited.
        /// </summary>
        public void AddRow(WebRequestStatsEntry e)
        {
            this.Rows.Add(e.RequestId, e.Bookmaker, e.RequestType, e.SlaveName, e.ProxyName, e.Succeeded, e.GetMilliseconds, e.ParseMilliseconds, e.ExceptionType, e.ExceptionDetail);
        }
    }
}
