/*
 * Declares a contract for an entity whose field values are read and written either by field name
 * or by position.
 */
namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    public interface  IEntityLight
    {
        void SetField(string name, object value);
        void SetField(int index, object value);
        object GetField(string name);
        object GetField(int index);
        Fields Fields { get; }

    }
}
