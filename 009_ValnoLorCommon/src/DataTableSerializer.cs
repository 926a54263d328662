/*
 * Turns an EventTable into a protobuf stream, written field by field through ProtoWriter and
 * optionally gzip-compressed, and builds an EventTable back from such a stream. The stream holds
 * group 1 entries for table properties (name, type code, value as text), then group 2 entries for
 * column definitions (name, type code), then one group 3 entry per row. Inside a row group the
 * field number is the column position plus one, and null values are left out. The byte-array and
 * file entry points only wrap the stream in a MemoryStream, FileStream or GZipStream and call
 * WriteToStream or ReadFromStream. The compressed flag must match on both sides, because nothing
 * in the stream records it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Reflection;
using ProtoBuf;
using ValnoLor.Common.Constants;
using ValnoLor.Schema;

namespace ValnoLor.Common
{
    /// <summary>
    /// All members are static and keep no state between calls.
    /// </summary>
    public class DataTableSerializer
    {
        #region Nested type: MappedType

        /// <summary>
        /// The numeric values (Int16 = 0 through UInt32 = 9) are written into the stream as type
        /// codes, so reordering or inserting members changes how existing data is read.
        /// </summary>
        public enum MappedType
        {
            Int16,
            Int32,
            String,
            Decimal,
            Guid,
            DateTime,
            Int64,
            Boolean,
            CrcStatusEnum,
            UInt32
        }

        #endregion

        /// <summary>
        /// Compresses by default, so a file written here must be read with compressed set to true.
        /// </summary>
        public static void WriteToFile(EventTable table, string filename)
        {
            WriteToFile(table, filename, true);
        }

        public static void WriteToFile(EventTable table, string filename, bool compress)
        {
            using (var file = File.Create(filename))
            {
                if (compress)
                {
                    // leaveOpen is true, and the gzip stream is disposed before the file, so the
                    // gzip trailer is written before the file closes.
                    using (var gzipStream = new GZipStream(file, CompressionMode.Compress, true))
                    {
                        WriteToStream(table, gzipStream, new List<string>());
                    }
                }
                else
                {
                    WriteToStream(table, file, new List<string>());
                }
            }
        }

        public static Byte[] WriteToByteArray(EventTable table)
        {
            return WriteToByteArray(table, true);
        }

        public static Byte[] WriteToByteArray(EventTable table, bool compress)
        {
            return WriteToByteArray(table, compress, new List<string>());
        }

        /// <summary>
        /// skipTheseColumns lists column names whose values are left out of every row, although
        /// their column definitions are still written.
        /// </summary>
        public static Byte[] WriteToByteArray(EventTable table, bool compress, List<string> skipTheseColumns)
        {
            using (var memoryStream = new MemoryStream())
            {
                if (compress)
                {
                    using (var gzipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
                    {
                        WriteToStream(table, gzipStream, skipTheseColumns);
                    }
                }
                else
                {
                    WriteToStream(table, memoryStream, skipTheseColumns);
                }
                // ToArray runs after the gzip stream has been disposed, so the buffer holds the
                // full compressed data including its trailer; the MemoryStream is still usable
                // because leaveOpen was true.
                return memoryStream.ToArray();
            }
        }

        public static EventTable ReadFromByteArray(Byte[] bytes)
        {
            return ReadFromByteArray(bytes, true);
        }

        public static EventTable ReadFromByteArray(Byte[] bytes, bool compressed)
        {
            return ReadFromByteArray(bytes, compressed, new List<string>());
        }

        /// <summary>
        /// The bytes must match the compressed flag; for example, gzip data read with compressed
        /// set to false is parsed as raw protobuf.
        /// </summary>
        public static EventTable ReadFromByteArray(Byte[] bytes, bool compressed, List<string> skipTheseColumns)
        {
            EventTable t = null;
            using (var file = new MemoryStream(bytes))
            {
                if (compressed)
                {
                    using (var gzipStream = new GZipStream(file, CompressionMode.Decompress, true))
                    {
                        t = ReadFromStream(gzipStream, skipTheseColumns);
                        gzipStream.Close();
                    }
                }
                else
                {
                    t = ReadFromStream(file);
                }
            }

            return t;
        }

        public static EventTable ReadFromFile(string filename)
        {
            return ReadFromFile(filename, true);

        }

        public static EventTable ReadFromFile(string filename, bool compressed)
        {
            return ReadFromFile(filename, compressed, new List<string>());

        }

        /// <summary>
        /// Opens the file read-only and decompresses it when compressed is true before parsing.
        /// </summary>
        public static EventTable ReadFromFile(string filename, bool compressed, List<string> skipTheseColumns)
        {
            EventTable t = null;
            using (var file = File.OpenRead(filename))
            {
                if (compressed)
                {
                    using (var gzipStream = new GZipStream(file, CompressionMode.Decompress, true))
                    {
                        t = ReadFromStream(gzipStream);
                        gzipStream.Close();
                    }
                }
                else
                {
                    t = ReadFromStream(file);
                }
            }

            return t;
        }

        public static EventTable ReadFromStream(Stream stream)
        {
            return ReadFromStream(stream, new List<string>());
        }

        /// <summary>
        /// Reads the stream in order and relies on column groups coming before row groups, because
        /// each column group adds the reader delegate that row fields use. The values buffer is
        /// shared by all rows read after the last column definition.
        /// </summary>
        public static EventTable ReadFromStream(Stream stream, List<string> skipTheseColumns)
        {
            var t = new EventTable();
            object[] values = null;
            using (ProtoReader reader = new ProtoReader(stream, null, null))
            {
                int field;
                // readers[k] decodes the value of column k; its position matches the row field
                // number minus one.
                List<Func<object>> readers = new List<Func<object>>();
                while ((field = reader.ReadFieldHeader()) != 0)
                {
                    String name = null;
                    // -1 is no member of MappedType, so a group with no type field falls into a
                    // default branch and throws NotSupportedException.
                    MappedType mappedType = (MappedType)(-1);

                    switch (field)
                    {
                        // Any field other than 1 and 2 in this group is taken as the value text,
                        // which WriteSubgroup writes as field 3.
                        case 1: //EventTable Properties
                            string typeName = null;
                            SubItemToken prop = ProtoReader.StartSubItem(reader);
                            while ((field = reader.ReadFieldHeader()) != 0)
                            {
                                switch (field)
                                {
                                    case 1:
                                        name = reader.ReadString();
                                        break;
                                    case 2:
                                        mappedType = (MappedType)reader.ReadInt32();
                                        break;
                                    default:
                                        typeName = reader.ReadString();
                                        break;
                                }
                            }

                            object value;
                            // The text is parsed back into the property's type, for example "42"
                            // becomes the int 42 and "True" becomes true; other type codes throw.
                            switch (mappedType)
                            {
                                case MappedType.String:
                                    value = typeName;
                                    break;
                                case MappedType.Int32:
                                    value = int.Parse(typeName);
                                    break;
                                case MappedType.UInt32:
                                    value = uint.Parse(typeName);
                                    break;
                                case MappedType.CrcStatusEnum:
                                    // The writer stores this enum as its number, for example "2",
                                    // and Enum.Parse accepts numeric text, so the member whose
                                    // value is 2 is restored.
                                    value = (CrcStatusEnum)Enum.Parse(typeof(CrcStatusEnum), typeName);
                                    break;
                                case MappedType.Boolean:
                                    value = Boolean.Parse(typeName);
                                    break;
                                default:
                                    throw new NotSupportedException(mappedType.ToString());
                            }

                            ProtoReader.EndSubItem(prop, reader);
                            // GetProperty also finds inherited public properties, so the
                            // "TableName" entry sets DataTable.TableName. A name with no matching
                            // property makes property null, and SetValue then throws.
                            var property = t.GetType().GetProperty(name);
                            property.SetValue(t, value, null);
                            break;
                        case 2:
                            // read subgroup
                            Type type;
                            // Column group: only the name and the type code are used, and any
                            // other field is skipped.
                            SubItemToken col = ProtoReader.StartSubItem(reader);
                            while ((field = reader.ReadFieldHeader()) != 0)
                            {
                                switch (field)
                                {
                                    case 1:
                                        name = reader.ReadString();
                                        break;
                                    case 2:
                                        mappedType = (MappedType)reader.ReadInt32();
                                        break;
                                    default:
                                        reader.SkipField();
                                        break;
                                }
                            }
                            switch (mappedType)
                            {
                                case MappedType.Int64:
                                    // Each lambda captures the shared reader and runs later, once
                                    // per row, reading from wherever the reader is when that row
                                    // field is reached.
                                    type = typeof(long); readers.Add(() => reader.ReadInt64()); break;
                                case MappedType.Int32:
                                    type = typeof(int); readers.Add(() => reader.ReadInt32()); break;
                                case MappedType.Int16:
                                    type = typeof(short); readers.Add(() => reader.ReadInt16()); break;
                                case MappedType.Decimal:
                                    type = typeof(decimal); readers.Add(() => BclHelpers.ReadDecimal(reader)); break;
                                case MappedType.String:
                                    type = typeof(string); readers.Add(() => reader.ReadString()); break;
                                case MappedType.Guid:
                                    type = typeof(Guid); readers.Add(() => BclHelpers.ReadGuid(reader)); break;
                                case MappedType.DateTime:
                                    type = typeof(DateTime); readers.Add(() => BclHelpers.ReadDateTime(reader)); break;
                                case MappedType.Boolean:
                                    type = typeof(bool); readers.Add(() => reader.ReadBoolean()); break;
                                default:
                                    throw new NotSupportedException(mappedType.ToString());
                            }
                            ProtoReader.EndSubItem(col, reader);
                            // A column name already in the table is not added a second time.
                            if (!t.Columns.Contains(name)) t.Columns.Add(name, type);
                            // Clearing the buffer makes the next row allocate one sized to the new
                            // column count.
                            values = null; break;
                        case 3:
                            // read row
                            if (values == null) values = new object[t.Columns.Count];
                            else Array.Clear(values, 0, values.Length);
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            while ((field = reader.ReadFieldHeader()) != 0)
                            {
                                // Field numbers start at 1; for example, field 3 fills values[2]
                                // using readers[2]. Fields beyond the column count are skipped.
                                if (field <= values.Length)
                                {
                                    int index = field - 1;
                                    values[index] = readers[index]();
                                }
                                else
                                {
                                    reader.SkipField();
                                }
                            }
                            ProtoReader.EndSubItem(token, reader);
                            // Rows.Add copies the array's values into a new row, which is why the
                            // same buffer can be reused for the next row.
                            t.Rows.Add(values);
                            break;
                        default:
                            reader.SkipField();
                            break;
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// Writes in a fixed order that ReadFromStream depends on: the TableName entry, the other
        /// properties, all column definitions, then the rows.
        /// </summary>
        public static void WriteToStream(EventTable table, Stream stream, List<string> skipTheseColumns)
        {
            using (ProtoWriter writer = new ProtoWriter(stream, null, null))
            {
                // name
                WriteSubgroup(table, 1, writer, "TableName", MappedType.String, table.TableName);

                // DeclaredOnly limits this to properties declared on EventTable itself, so
                // inherited DataTable properties are left out, apart from TableName written above.
                // Read-only properties, null values and unsupported types are skipped.
                foreach (PropertyInfo p in typeof(EventTable).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (!p.CanWrite)
                    {
                        continue;
                    }
                    var value = p.GetValue(table, null);
                    if (value == null)
                    {
                        continue;
                    }
                    var stringValue = value.ToString();
                    MappedType t;
                    
                    if (p.PropertyType == typeof(string))
                        t = MappedType.String;
                    else if (p.PropertyType == typeof(bool))
                        t = MappedType.Boolean;
                    else if (p.PropertyType == typeof(int))
                        t = MappedType.Int32;
                    else if (p.PropertyType == typeof(uint))
                        t = MappedType.UInt32;
                    else if (p.PropertyType == typeof(CrcStatusEnum))
                    {
                        t = MappedType.CrcStatusEnum;
                        // The enum is written as its integer text, for example "3", and the reader
                        // parses it back with Enum.Parse.
                        stringValue = ((int)value).ToString();
                    }
                    else
                    {
                        Debug.WriteLine(p.PropertyType.Name);
                        continue;
                    }

                    var name = p.Name;
                    WriteSubgroup(p, 1, writer, name, t, stringValue);
                }

                // columsn
                var columns = table.Columns;
                // writers[k] encodes the value of column k under field number k + 1, built once
                // here and reused for every row.
                Action<object>[] writers = new Action<object>[columns.Count];
                int i = 0;
                foreach (DataColumn col in columns)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.StartGroup, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(col, writer);
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    ProtoWriter.WriteString(col.ColumnName, writer);
                    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                   
                    MappedType t;
                    Action<object> callback;
                    // Guid has no TypeCode of its own, so it is checked in the default branch; any
                    // other column type, including uint, throws NotSupportedException.
                    switch (Type.GetTypeCode(col.DataType))
                    {
                        case TypeCode.Decimal: t = MappedType.Decimal; break;
                        case TypeCode.Int16: t = MappedType.Int16; break;
                        case TypeCode.Int32: t = MappedType.Int32; break;
                        case TypeCode.Int64: t = MappedType.Int64; break;
                        case TypeCode.Boolean: t = MappedType.Boolean; break;
                        case TypeCode.String: t = MappedType.String; break;
                        case TypeCode.DateTime: t = MappedType.DateTime; break;
                        default:
                            if (col.DataType == typeof(Guid))
                            {
                                t = MappedType.Guid;
                                break;
                            }
                            throw new NotSupportedException(col.DataType.Name);
                    }
                    ProtoWriter.WriteInt32((int)t, writer); // write type
                    ProtoWriter.EndSubItem(token, writer);
                    // field is declared inside the loop, so each callback captures its own column
                    // number rather than the shared counter i.
                    int field = i + 1;

                    switch (t)
                    {
                        case MappedType.String: callback = (value) => { ProtoWriter.WriteFieldHeader(field, WireType.String, writer); ProtoWriter.WriteString((string)value, writer); }; break;
                        case MappedType.Int16: callback = (value) => { ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer); ProtoWriter.WriteInt16((short)value, writer); }; break;
                        // Decimal, Guid and DateTime are written through the BclHelpers group
                        // encoding, which is why they use a StartGroup header rather than Variant;
                        // the reader decodes them with the matching BclHelpers calls.
                        case MappedType.Decimal: callback = (value) => { ProtoWriter.WriteFieldHeader(field, WireType.StartGroup, writer); BclHelpers.WriteDecimal((decimal)value, writer); }; break;
                        case MappedType.Int32: callback = (value) => { ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer); ProtoWriter.WriteInt32((int)value, writer); }; break;
                        case MappedType.Int64: callback = (value) => { ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer); ProtoWriter.WriteInt64((long)value, writer); }; break;
                        case MappedType.Boolean: callback = (value) => { ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer); ProtoWriter.WriteBoolean((bool)value, writer); }; break;
                        case MappedType.Guid: callback = (value) => { ProtoWriter.WriteFieldHeader(field, WireType.StartGroup, writer); BclHelpers.WriteGuid((Guid)value, writer); }; break;
                        case MappedType.DateTime: callback = (value) => { ProtoWriter.WriteFieldHeader(field, WireType.StartGroup, writer); BclHelpers.WriteDateTime((DateTime)value, writer); }; break;
                        default: throw new NotSupportedException(col.DataType.Name);
                    }
                    writers[i++] = callback;
                }

                foreach (DataRow row in table.Rows)
                {
                    // i is reset for each row so it lines up with writers and with the column
                    // order.
                    i = 0;
                    ProtoWriter.WriteFieldHeader(3, WireType.StartGroup, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(row, writer);
                    foreach (DataColumn col in columns)
                    {
                        var val = row[col];
                        // Null, DBNull and skipped values are not written at all, but i still
                        // advances so later columns keep their field numbers; the reader leaves
                        // those columns null.
                        if (val == null || val is DBNull || skipTheseColumns.Contains(col.ColumnName))
                        {
                            i++;
                            continue; // value is null
                        }
                        writers[i++](val);
                    }
                    ProtoWriter.EndSubItem(token, writer);
                }

            }
        }

        /// <summary>
        /// Writes one property entry as a group holding field 1 (name), field 2 (MappedType code)
        /// and field 3 (value as text); the property object is only passed to StartSubItem.
        /// </summary>
        static void WriteSubgroup(object property, int fieldNumber, ProtoWriter writer, string pName, MappedType pType, string pValue)
        {
            ProtoWriter.WriteFieldHeader(fieldNumber, WireType.StartGroup, writer);
            SubItemToken token = ProtoWriter.StartSubItem(property, writer);
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(pName, writer);
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32((int)pType, writer); // write type
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(pValue, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }
}
