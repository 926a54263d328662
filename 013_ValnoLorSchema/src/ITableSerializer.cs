/*
 * Declares a contract that turns DataTable-derived tables into byte arrays and back.
 */
using System.Data;

namespace ValnoLor.Schema
{
    public interface ITableSerializer
    {
        byte[] SerializeTable<T>(T table) where T : DataTable;

        T DeserializeTable<T>(byte[] bytes) where T : DataTable, new();
    }
}
