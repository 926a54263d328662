/*
 * Serializes a DataTable to and from a protobuf-net stream, optionally gzip-compressed, carried in
 * a file or a byte array. Writing emits, in order, a group holding the table name, one group per
 * supported public property declared on the table type, one schema group per column, then one
 * group per row, tagged with top-level fields 1, 2 and 3. Reading walks those fields, sets
 * properties by reflection, adds columns while building per-column reader delegates, and uses
 * those delegates to fill each row. Schema groups must therefore precede row groups, and both
 * sides must agree on the MappedType numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using ProtoBuf;
using ValnoLor.Common;
using ValnoLor.Schema;

namespace ValnoLor.Collect.Common
{
    public static class DataTableSerializer
    {
        /// <summary>
        /// Top-level field numbers; the table name group also uses TableProperties. Reading loops
        /// stop when ReadFieldHeader returns 0, which no field here uses.
        /// </summary>
        private const int TableProperties = 1;
        private const int TableSchema = 2;
        private const int TableRows = 3;

        /// <summary>
        /// Compresses by default, matching the default of ReadFromFile.
        /// </summary>
        public static void WriteToFile(EventTable table, string filename)
        {
            WriteToFile(table, filename, true);
        }

        public static void WriteToFile(EventTable table, string filename, bool compress)
        {
            using (var fs = File.Create(filename))
            {
                if (compress)
                {
                    // leaveOpen is true, so disposing the gzip stream writes its trailer without
                    // closing the file stream; the outer using closes the file afterwards.
                    using (var gzip = new GZipStream(fs, CompressionMode.Compress, true))
                    {
                        WriteToStream(table, gzip);
                    }
                }
                else
                {
                    WriteToStream(table, fs);
                }
            }
        }

        /// <summary>
        /// Compresses by default, matching the default of ReadFromByteArray.
        /// </summary>
        public static byte[] WriteToByteArray<T>(T table) where T : DataTable
        {
            return WriteToByteArray(table, true);
        }

        public static byte[] WriteToByteArray<T>(T table, bool compress) where T : DataTable
        {
            using (var ms = new MemoryStream())
            {
                if (compress)
                {
                    // The gzip stream must be disposed before ms.ToArray so its final compressed
                    // block reaches the memory stream; the inner using ends first for that reason.
                    using (var gzip = new GZipStream(ms, CompressionMode.Compress, true))
                    {
                        WriteToStream(table, gzip);
                    }
                }
                else
                {
                    WriteToStream(table, ms);
                }
                return ms.ToArray();
            }
        }

        public static T ReadFromByteArray<T>(byte[] bytes) where T : DataTable, new()
        {
            return ReadFromByteArray<T>(bytes, true);
        }

        /// <summary>
        /// Every exception during reading is caught and ignored. In that case the assignment from
        /// ReadFromStream never happens, so the fresh empty table created on the first line is
        /// returned.
        /// </summary>
        public static T ReadFromByteArray<T>(byte[] bytes, bool compressed) where T : DataTable, new()
        {
            T table = new T();
            try
            {
                using (var ms = new MemoryStream(bytes))
                {
                    if (compressed)
                    {
                        using (var gzip = new GZipStream(ms, CompressionMode.Decompress, true))
                        {
                            table = ReadFromStream<T>(gzip);
                            gzip.Close();
                        }
                    }
                    else
                    {
                        table = ReadFromStream<T>(ms);
                    }
                }
            }
            catch
            {
            }
            return table;
        }

        public static T ReadFromFile<T>(string filename) where T : DataTable, new()
        {
            return ReadFromFile<T>(filename, true);
        }

        /// <summary>
        /// Unlike ReadFromByteArray, exceptions propagate here, so the default(T) start value is
        /// either replaced or the method throws.
        /// </summary>
        public static T ReadFromFile<T>(string filename, bool compressed) where T : DataTable, new()
        {
            T table = default(T);

            using (var fs = File.OpenRead(filename))
            {
                if (compressed)
                {
                    using (var gzip = new GZipStream(fs, CompressionMode.Decompress, true))
                    {
                        table = ReadFromStream<T>(gzip);
                        gzip.Close();
                    }
                }
                else
                {
                    table = ReadFromStream<T>(fs);
                }
            }
            return table;
        }

        /// <summary>
        /// Reads top-level fields until ReadFieldHeader returns 0. colReaders and values are shared
        /// across the helper calls. ReadSchema appends one reader per column and resets values to
        /// null. ReadRows allocates values to match the column count and hands the same array back
        /// for reuse on later rows.
        /// </summary>
        public static T ReadFromStream<T>(Stream stream) where T : DataTable, new()
        {
            var table = new T();
            table.BeginLoadData();
            object[] values = null;
            using (var reader = new ProtoReader(stream, null, null))
            {
                int field;
                var colReaders = new List<Func<object>>();
                while ((field = reader.ReadFieldHeader()) != 0)
                {
                    switch (field)
                    {
                        case TableProperties:
                            ReadProperties(reader, table);
                            break;
                        case TableSchema:
                            ReadSchema(reader, colReaders, table, ref values);
                            break;
                        case TableRows:
                            values = ReadRows(values, table, reader, colReaders);
                            break;
                        // Unknown top-level fields are skipped rather than stopping the read.
                        default:
                            reader.SkipField();
                            break;
                    }
                }
            }
            table.EndLoadData();
            return table;
        }

        /// <summary>
        /// Reads one property group. Field 1 is the property name, field 2 the MappedType number,
        /// and any other field is taken as the value text; the writer uses field 3. The text is
        /// converted by type: type 1 (Int32) with "42" becomes the int 42. The property with that
        /// name is then set by reflection on the table's runtime type, which also reaches the
        /// inherited TableName.
        /// </summary>
        static void ReadProperties<T>(ProtoReader reader, T table) where T : DataTable, new()
        {
            int field;
            string value = null;
            string pName = null;
            // -1 marks a missing type field; it falls to the default branch below and throws.
            MappedType pType = (MappedType)(-1);
            SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
            while ((field = reader.ReadFieldHeader()) != 0)
            {
                switch (field)
                {
                    case 1:
                        pName = reader.ReadString();
                        break;
                    case 2:
                        pType = (MappedType)reader.ReadInt32();
                        break;
                    default:
                        value = reader.ReadString();
                        break;
                }
            }
            object pValue;
            switch (pType)
            {
                case MappedType.String: pValue = value; break;
                case MappedType.Int32: pValue = Int32.Parse(value); break;
                case MappedType.UInt32: pValue = UInt32.Parse(value); break;
                // A MatchStatus list arrives as JSON text, as produced by WriteProperties.
                case MappedType.MatchStatus: pValue = JsonConvert.DeserializeObject<List<MatchStatus>>(value); break;
                case MappedType.Boolean: pValue = Boolean.Parse(value); break;
                case MappedType.DateTime: pValue = DateTime.Parse(value); break;
                default: throw new NotSupportedException(pType.ToString());
            }
            ProtoReader.EndSubItem(subItemToken, reader);
            // GetProperty returns null for a name the runtime type does not have, and the next
            // line then throws.
            var property = table.GetType().GetProperty(pName);
            property.SetValue(table, pValue, null);
        }

        /// <summary>
        /// Reads one column group, with field 1 as the name and field 2 as the MappedType. It
        /// appends a delegate that reads a value of that type, and the delegate's position in
        /// colReaders is the column's zero-based index, so row field n is read by colReaders[n -
        /// 1]. Decimal, Guid and DateTime use the BclHelpers group encoding that the writer also
        /// uses.
        /// </summary>
        static void ReadSchema<T>(ProtoReader reader, List<Func<object>> colReaders, T table, ref object[] values) where T : DataTable, new()
        {
            string name = null;
            int field;
            MappedType type = (MappedType)(-1);
            SubItemToken token = ProtoReader.StartSubItem(reader);
            while ((field = reader.ReadFieldHeader()) != 0)
            {
                switch (field)
                {
                    case 1:
                        name = reader.ReadString();
                        break;
                    case 2:
                        type = (MappedType)reader.ReadInt32();
                        break;
                    default:
                        reader.SkipField();
                        break;
                }
            }
            Type clrType;
            switch (type)
            {
                case MappedType.Int64:
                    clrType = typeof (long);
                    // These lambdas capture reader, so they can be used only while this
                    // ProtoReader is open.
                    colReaders.Add(() => reader.ReadInt64());
                    break;
                case MappedType.Int32:
                    clrType = typeof (int);
                    colReaders.Add(() => reader.ReadInt32());
                    break;
                case MappedType.Int16:
                    clrType = typeof (short);
                    colReaders.Add(() => reader.ReadInt16());
                    break;
                case MappedType.Decimal:
                    clrType = typeof (decimal);
                    colReaders.Add(() => BclHelpers.ReadDecimal(reader));
                    break;
                case MappedType.String:
                    clrType = typeof (String);
                    colReaders.Add(() => reader.ReadString());
                    break;
                case MappedType.Guid:
                    clrType = typeof (Guid);
                    colReaders.Add(() => BclHelpers.ReadGuid(reader));
                    break;
                case MappedType.DateTime:
                    clrType = typeof (DateTime);
                    colReaders.Add(() => BclHelpers.ReadDateTime(reader));
                    break;
                case MappedType.Boolean:
                    clrType = typeof (bool);
                    colReaders.Add(() => reader.ReadBoolean());
                    break;
                default: throw new NotSupportedException(type.ToString());
            }
            ProtoReader.EndSubItem(token, reader);
            // A column that T already defines, for example in its constructor, is kept rather than
            // added twice.
            if (!table.Columns.Contains(name)) table.Columns.Add(name, clrType);
            values = null; // can't preserve values if we change the schema
        }

        /// <summary>
        /// Builds one row. values is allocated on the first row after a schema change and cleared
        /// for later rows, so a column whose field is absent stays null. The writer omits null and
        /// DBNull values. Field numbers are column index plus one: with three columns, field 2
        /// fills values[1] and field 5 is skipped.
        /// </summary>
        static object[] ReadRows<T>(object[] values, T table, ProtoReader reader, List<Func<object>> colReaders) where T : DataTable, new()
        {
            if (values == null) { values = new object[table.Columns.Count]; }
            else { Array.Clear(values, 0, values.Length); }

            SubItemToken token = ProtoReader.StartSubItem(reader);
            int field;
            while ((field = reader.ReadFieldHeader()) != 0)
            {
                if (field > values.Length) { reader.SkipField(); } // we don't have a column for that
                else
                {
                    int index = field - 1;
                    values[index] = colReaders[index]();
                }
            }
            ProtoReader.EndSubItem(token, reader);
            // The same array is returned so the next row can reuse it instead of allocating.
            table.Rows.Add(values);
            return values;
        }

        /// <summary>
        /// Order matters: the table name and properties go first, then all schema groups, then
        /// rows, because ReadRows needs the column readers built by ReadSchema.
        /// </summary>
        public static void WriteToStream<T>(T table, Stream stream) where T : DataTable
        {
            using (var writer = new ProtoWriter(stream, null, null))
            {
                // The table name is sent as a string property group, so reading restores it
                // through the same reflection path as any other property.
                WriteSubgroup(table, 1, writer, "TableName", MappedType.String, table.TableName);

                WriteProperties(table, writer);

                var cols = table.Columns;

                var colWriters = WriteSchema(cols, writer);

                WriteRows(table, writer, cols, colWriters);
            }
        }

        /// <summary>
        /// Writes a property group with field 1 as the name, field 2 as the MappedType number and
        /// field 3 as the value text. The property argument is passed only to StartSubItem.
        /// </summary>
        static void WriteSubgroup(object property, int fieldNumber, ProtoWriter writer, string pName, MappedType pType, string pValue)
        {
            ProtoWriter.WriteFieldHeader(fieldNumber, WireType.StartGroup, writer);
            SubItemToken token = ProtoWriter.StartSubItem(property, writer);
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(pName, writer);
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32((Int32)pType, writer);
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(pValue, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        /// <summary>
        /// These members' numeric values are written into the stream and cast back when reading, so
        /// reordering or inserting members changes how existing data is read. For example, Int32 is
        /// 1 and String is 2.
        /// </summary>
        private enum MappedType
        {
            Int16,
            Int32,
            String,
            Decimal,
            Guid,
            DateTime,
            Int64,
            Boolean,
            MatchStatus,
            UInt32,
        }

        /// <summary>
        /// Reflects over typeof(T), the type argument at the call site rather than the runtime
        /// type, with DeclaredOnly, so properties inherited from DataTable are not written.
        /// Properties that can't be written are skipped, as are null values and types other than
        /// string, bool, int, uint, DateTime and List&lt;MatchStatus&gt;. Unsupported types are
        /// only logged to debug output.
        /// </summary>
        static void WriteProperties<T>(T table, ProtoWriter writer) where T : DataTable
        {
            foreach (var property in typeof(T).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite)
                    continue;

                object value = property.GetValue(table, null);
                if (value == null)
                    continue;
                
                MappedType pType;
                // Values travel as text through ToString and are parsed back in ReadProperties;
                // for example, true becomes "True" and Boolean.Parse restores it.
                string pValue = value.ToString();

                if (property.PropertyType == typeof(string)) pType = MappedType.String;
                else if (property.PropertyType == typeof(bool)) pType = MappedType.Boolean;
                else if (property.PropertyType == typeof(int)) pType = MappedType.Int32;
                else if (property.PropertyType == typeof(uint)) pType = MappedType.UInt32;
                else if (property.PropertyType == typeof(DateTime)) pType = MappedType.DateTime;
                else if (property.PropertyType == typeof(List<MatchStatus>)) 
                { 
                    pType = MappedType.MatchStatus; 

                    // The list is sent as JSON because ToString would not carry its elements.
                    pValue = JsonConvert.SerializeObject(value);

                }
                else
                {
                    System.Diagnostics.Debug.WriteLine(property.PropertyType.Name);
                    continue;
                }

                string pName = property.Name;

                WriteSubgroup(property, 1, writer, pName, pType, pValue);
            }
        }

        /// <summary>
        /// Writes one schema group per column in collection order and returns one writer delegate
        /// per column at the same index. Each delegate writes with field number index + 1, so the
        /// third column uses field 3.
        /// </summary>
        static Action<object>[] WriteSchema(DataColumnCollection cols, ProtoWriter writer)
        {
            var colWriters = new Action<object>[cols.Count];
            int colIndex = 0;
            foreach (DataColumn col in cols)
            {
                ProtoWriter.WriteFieldHeader(TableSchema, WireType.StartGroup, writer);
                SubItemToken token = ProtoWriter.StartSubItem(col, writer);
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(col.ColumnName, writer);
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                MappedType type = GetMappedType(col);
                ProtoWriter.WriteInt32((Int32)type, writer);
                ProtoWriter.EndSubItem(token, writer);

                int field = colIndex + 1;
                Action<object> colWriter = GetColWriter(type, field, writer, col);
                colWriters[colIndex++] = colWriter;
            }

            return colWriters;
        }

        /// <summary>
        /// Maps the column's CLR type to a MappedType. Guid reports TypeCode.Object and needs the
        /// explicit check. Any other type, such as double, throws NotSupportedException and stops
        /// the whole write.
        /// </summary>
        static MappedType GetMappedType(DataColumn col)
        {
            switch (System.Type.GetTypeCode(col.DataType))
            {
                case TypeCode.Decimal: return MappedType.Decimal;
                case TypeCode.Int16: return MappedType.Int16;
                case TypeCode.Int32: return MappedType.Int32;
                case TypeCode.Int64: return MappedType.Int64;
                case TypeCode.Boolean: return MappedType.Boolean;
                case TypeCode.String: return MappedType.String;
                case TypeCode.DateTime: return MappedType.DateTime;
                case TypeCode.Object:
                    if (col.DataType == typeof(Guid))
                    {
                        return MappedType.Guid;
                    }
                    break;
            }
            throw new NotSupportedException(col.DataType.Name);
        }

        /// <summary>
        /// Each delegate captures its field number and the writer, and casts the boxed value to the
        /// column's exact type. Decimal, Guid and DateTime are written as groups through
        /// BclHelpers, which ReadSchema reads back with the matching BclHelpers calls. UInt32 and
        /// MatchStatus are used only for properties, so they reach the throw.
        /// </summary>
        static Action<object> GetColWriter(MappedType type, int field, ProtoWriter writer, DataColumn col)
        {
            switch (type)
            {
                case MappedType.String: return delegate (object value)
                {
                    ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
                    ProtoWriter.WriteString((string)value, writer);
                };
                case MappedType.Int16: return delegate (object value)
                {
                    ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
                    ProtoWriter.WriteInt16((short)value, writer);
                };
                case MappedType.Decimal: return delegate (object value)
                {
                    ProtoWriter.WriteFieldHeader(field, WireType.StartGroup, writer);
                    BclHelpers.WriteDecimal((decimal)value, writer);
                };
                case MappedType.Int32: return delegate (object value)
                {
                    ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
                    ProtoWriter.WriteInt32((int)value, writer);
                };
                case MappedType.Int64: return delegate (object value)
                {
                    ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
                    ProtoWriter.WriteInt64((long)value, writer);
                };
                case MappedType.Boolean: return delegate (object value)
                {
                    ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
                    ProtoWriter.WriteBoolean((bool)value, writer);
                };
                case MappedType.Guid: return delegate (object value)
                {
                    ProtoWriter.WriteFieldHeader(field, WireType.StartGroup, writer);
                    BclHelpers.WriteGuid((Guid)value, writer);
                };
                case MappedType.DateTime: return delegate (object value)
                {
                    ProtoWriter.WriteFieldHeader(field, WireType.StartGroup, writer);
                    BclHelpers.WriteDateTime((DateTime)value, writer);
                };
            }
            throw new NotSupportedException(col.DataType.Name);
        }

        /// <summary>
        /// Writes one group per row. Null and DBNull values are left out, but colIndex still
        /// advances, so later columns keep their field numbers.
        /// </summary>
        static void WriteRows<T>(T table, ProtoWriter writer, DataColumnCollection cols, Action<object>[] colWriters) where T : DataTable
        {
            foreach (DataRow row in table.Rows)
            {
                int colIndex = 0;
                ProtoWriter.WriteFieldHeader(TableRows, WireType.StartGroup, writer);
                SubItemToken token = ProtoWriter.StartSubItem(row, writer);
                foreach (DataColumn col in cols)
                {
                    object val = row[col];
                    if (val != null && !(val is DBNull))
                    {
                        colWriters[colIndex](val);
                    }
                    colIndex++;
                }
                ProtoWriter.EndSubItem(token, writer);
            }
        }
    }
}
