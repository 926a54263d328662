/*
 * Gives lightweight entities a field table built by reflection, so their data properties can be
 * read and written by name or by position, compared, turned into strings and serialized to XML.
 * DataFieldAttribute marks which properties count as fields. The generic base scans T's marked
 * properties once in its static constructor, gives them indexes 0..n-1 in the order found, and
 * caches typed getter and setter delegates wrapped to take and return object. The non-generic base
 * builds equality, ordering, string forms and copying only through GetField, SetField and Fields,
 * so a subclass only has to mark its properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using ValnoLor.Common.CollectionClasses;
using System.Reflection;
using ProtoBuf;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    /// <summary>
    /// Marks a property as an entity field; only properties carrying it get an index, cached
    /// delegates and a Field entry, and Constant selects the fields that ConstantFieldsEquals
    /// compares.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataFieldAttribute : Attribute
    {
        public bool Constant { get; set; }

        /// <summary>
        /// If true then this field will not be included in the hash, this because for example it is constantly changing
        /// </summary>
        public bool HashIgnore { get; set; }

        public DataFieldAttribute()
        {
        }
    }

    /// <summary>
    /// The ProtoInclude numbers tell protobuf-net which subtype a serialized object is, so they
    /// must stay unique and unchanged for stored data to deserialize.
    /// </summary>
    [Serializable]
    [DataContract]
    [ProtoContract]
    [ProtoInclude(16, typeof(ArbEntityLight))]
    [ProtoInclude(17, typeof(MatchEntityLight))]
    [ProtoInclude(19, typeof(OddsEntityLight))]
    [ProtoInclude(20, typeof(ParticipantEntityLight))]
    [ProtoInclude(21, typeof(MatchParticipantEntityLight))]
    [ProtoInclude(22, typeof(ValueBetEntityLight))]
    [ProtoInclude(23, typeof(BetOddsEntityLight))]
    public abstract class EntityLightBase : IEntityLight, IXmlSerializable, IComparable<EntityLightBase>
    {
        //For actual consistency this should be included in the abstract predefined methods. But just to mark the
        //abstract class NOT to be used as a field class we can leave it here
        public abstract void SetField(string name, object value);
        public abstract void SetField(int index, object value);

        public abstract object GetField(string name);
        public abstract object GetField(int index);

        public abstract Fields Fields { get; }
        public abstract XmlSchema GetSchema();
        public abstract void ReadXml(XmlReader reader);
        public abstract void WriteXml(XmlWriter writer);

        public abstract string ID { get; }

        public abstract EntityLightBase Clone();

        /// <summary>
        /// Orders by ID with string.CompareTo, which is culture-sensitive; other must not be null.
        /// </summary>
        public int CompareTo(EntityLightBase other)
        {
            return ID.CompareTo(other.ID);
        }

        /// <summary>
        /// Equal only when both objects have the same runtime type Name and every field matches;
        /// anything not derived from EntityLightBase is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is EntityLightBase)
            {
                if (!obj.GetType().Name.Equals(GetType().Name))
                    return false;

                return Equals(obj as EntityLightBase);
            }
            return false;
        }

        /// <summary>
        /// Walks every field by index and calls Equals on this side's value, so two nulls match and
        /// a null against a value does not; two boxed DateTime values that are equal still match,
        /// because boxed Equals compares by value, and other must not be null when there is at
        /// least one field.
        /// </summary>
        public bool Equals(EntityLightBase other)
        {
            foreach (var f in Fields)
            {
                if (GetField(f.Index) != null)
                {
                    if (!GetField(f.Index).Equals(other.GetField(f.Index)))
                    {
                        return false;
                    }
                }
                else
                {
                    if (other.GetField(f.Index) != null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Uses only ID, so objects that Equals calls equal must share an ID for hash-based
        /// collections to find them; a null ID hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return ID != null ? ID.GetHashCode() : 0;
        }

        /// <summary>
        /// Same null-aware comparison as Equals, limited to the fields that Fields.MutableFields
        /// yields.
        /// </summary>
        public bool MutableFieldsEquals(EntityLightBase other)
        {
            foreach (var f in Fields.MutableFields)
            {
                if (GetField(f.Index) != null)
                {
                    if (!GetField(f.Index).Equals(other.GetField(f.Index)))
                    {
                        return false;
                    }
                }
                else
                {
                    if (other.GetField(f.Index) != null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same comparison limited to fields whose DataFieldAttribute had Constant set.
        /// </summary>
        public bool ConstantFieldsEquals(EntityLightBase other)
        {
            foreach (var f in Fields.Where(f => f.Constant))
            {
                if (GetField(f.Name) != null)
                {
                    if (!GetField(f.Index).Equals(other.GetField(f.Index)))
                    {
                        return false;
                    }
                }
                else
                {
                    if (other.GetField(f.Index) != null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Concatenates every field value in index order with no separator; null values append
        /// nothing.
        /// </summary>
        public override string ToString()
        {
            var s = new StringBuilder(500);
            foreach (var f in Fields)
            {
                var val = GetField(f.Index);
                s.Append(val);
            }
            return s.ToString();
        }

        /// <summary>
        /// Builds the same concatenation as ToString but skips HashIgnore fields, so a change to
        /// one of those fields leaves the result unchanged.
        /// </summary>
        public string StringForHash()
        {
            var s = new StringBuilder(500);
            foreach (var f in Fields.Where(f => !f.HashIgnore))
            {
                var val = GetField(f.Index);
                s.Append(val);
            }
            var stringresult = s.ToString();
            return stringresult;
        }
    }

    /// <summary>
    /// Each closed type such as EntityLightBase&lt;X&gt; has its own copy of these static caches,
    /// and GetField and SetField cast this to T, so T is expected to be the deriving class itself.
    /// </summary>
    [Serializable]
    [DataContract]
    [ProtoContract]
    public abstract class EntityLightBase<T> : EntityLightBase where T : class
    {
        #region Delegate cache

        /// <summary>
        /// Name and index lookups are kept in step: position i in the index lists and Field.Index i
        /// refer to the same property.
        /// </summary>
        private static readonly Dictionary<string, Action<T, object>> SettersByName =
            new Dictionary<string, Action<T, object>>();

        private static readonly List<Action<T, object>> SettersByIndex = new List<Action<T, object>>();

        private static readonly Dictionary<string, Func<T, object>> GettersByName =
            new Dictionary<string, Func<T, object>>();

        private static readonly List<Func<T, object>> GettersByIndex = new List<Func<T, object>>();

        private static readonly Fields _fields = new Fields();

        #endregion


        /// <summary>
        /// Runs once per closed generic type before first use; an exception from
        /// InitializeDelegates surfaces as TypeInitializationException and leaves the type
        /// unusable.
        /// </summary>
        static EntityLightBase()
        {
            InitializeDelegates();
        }

        protected EntityLightBase()
            : base()
        {
        }

        /// <summary>
        /// Copies fields by index from other, so other's indexes must name the same properties with
        /// compatible types; values pass through the same unboxing casts as SetField.
        /// </summary>
        protected EntityLightBase(IEntityLight other)
            : this()
        {
            foreach (Field f in other.Fields)
            {
                SetFieldInternal(f.Index, other.GetField(f.Index));
            }
        }

        private static bool IsDataField(PropertyInfo pi)
        {
            return pi.GetCustomAttributes(typeof (DataFieldAttribute), true).Any();
        }

        private static DataFieldAttribute GetDataFieldAttribute(PropertyInfo pi)
        {
            return pi.GetCustomAttributes(typeof (DataFieldAttribute), true).First() as DataFieldAttribute;
        }

        /// <summary>
        /// Each public property of T with DataFieldAttribute gets the next index; it needs a public
        /// getter and setter, since a null setMethod fails at GetParameters, and a unique name,
        /// since Dictionary.Add throws on a duplicate.
        /// </summary>
        private static void InitializeDelegates()
        {
            var rbType = typeof (T);
            List<PropertyInfo> properties = rbType.GetProperties().Where(IsDataField).ToList();

            foreach (var pi in properties)
            {
                MethodInfo getMethod = pi.GetGetMethod();
                MethodInfo setMethod = pi.GetSetMethod();

                Func<T, object> getter = ConstructGetterDelegate<T>(getMethod);
                Action<T, object> setter = ConstructSetterDelegate<T>(setMethod);

                // Strips the accessor prefix, so get_CustomData becomes CustomData.
                string propertyName = getMethod.Name.Replace("get_", "");

                // The index is read before the setter is appended, so the first field gets 0, the
                // second 1, and so on.
                _fields.Add(new Field(propertyName, SettersByIndex.Count,
                                      setMethod.GetParameters()[0].ParameterType,
                                      GetDataFieldAttribute(pi)));

                GettersByName.Add(propertyName, getter);
                GettersByIndex.Add(getter);

                SettersByName.Add(propertyName, setter);
                SettersByIndex.Add(setter);
            }
        }

        /// <summary>
        /// Builds the typed delegate through reflection because the property type is only known at
        /// runtime: it closes ConstructSetterDelegateHelper over U and the setter's parameter type,
        /// then invokes it.
        /// </summary>
        private static Action<U, object> ConstructSetterDelegate<U>(MethodInfo method)
            where U : class
        {
            MethodInfo constructGenericMethod =
                typeof (EntityLightBase<U>).GetMethod("ConstructSetterDelegateHelper",
                                                      BindingFlags.Static | BindingFlags.NonPublic);

            // Construct the generic method to get the boxed version of TProp
            MethodInfo constructBoundMethod =
                constructGenericMethod.MakeGenericMethod(typeof (U), method.GetParameters()[0].ParameterType);

            // Invoke the method to create the closure
            object del = constructBoundMethod.Invoke(null, new object[] {method});

            return (Action<U, object>) del;
        }


        /// <summary>
        /// Binds the setter as an open-instance delegate that takes the target first, then wraps it
        /// in casts; (TParam)param unboxes exactly, so a boxed int passed for a long property
        /// throws InvalidCastException, and null for a non-nullable value type throws
        /// NullReferenceException.
        /// </summary>
        private static Action<TTarget, object> ConstructSetterDelegateHelper<TTarget, TParam>(MethodInfo method)
            where TTarget : class
        {
            var d = (Action<TTarget, TParam>)
                    Delegate.CreateDelegate(typeof (Action<TTarget, TParam>), method);

            Action<TTarget, object> del = (target, param) => d((TTarget)target, (TParam)param);

            return del;
        }

        /// <summary>
        /// Mirrors the setter path, closing the helper over U and the getter's return type.
        /// </summary>
        private static Func<U, object> ConstructGetterDelegate<U>(MethodInfo method) where U : class
        {
            // Get the generic open method `ConstructGetterDelegateHelper` of `EntityLightBase<U>`
            MethodInfo constructGenericMethod =
                typeof (EntityLightBase<U>).GetMethod("ConstructGetterDelegateHelper",
                                                      BindingFlags.Static | BindingFlags.NonPublic);

            // Construct the generic method to get the boxed version of TProp
            MethodInfo constructBoundMethod =
                constructGenericMethod.MakeGenericMethod(typeof (U), method.ReturnType);
            
            // Invoke the method to create the closure
            object del = constructBoundMethod.Invoke(null, new object[] {method});

            return (Func<U, object>) del;
        }


        /// <summary>
        /// The wrapper boxes value-type results, so each GetField call on an int or DateTime field
        /// allocates a new object.
        /// </summary>
        private static Func<TTarget, object> ConstructGetterDelegateHelper<TTarget, TReturn>(MethodInfo method)
            where TTarget : class
        {
            var func = (Func<TTarget, TReturn>)
                Delegate.CreateDelegate(typeof (Func<TTarget, TReturn>), method);

            Func<TTarget, object> del = target => func((TTarget)target);

            return del;
        }


        /// <summary>
        /// The index must be within the setter list; otherwise the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetFieldInternal(int index, object value)
        {
            var setter = SettersByIndex[index];
            setter(this as T, value);
        }

        /// <summary>
        /// An unknown name throws KeyNotFoundException, unlike GetField, which returns null.
        /// </summary>
        public override void SetField(string name, object value)
        {
            var setter = SettersByName[name];
            setter(this as T, value);
        }

        public override void SetField(int index, object value)
        {
            SetFieldInternal(index, value);
        }

        /// <summary>
        /// Returns null both for an unknown name and for a field whose value is null, so callers
        /// cannot tell the two apart from the result.
        /// </summary>
        public override object GetField(string name)
        {
            if (!GettersByName.ContainsKey(name))
            {
                return null;
            }

            var getter = GettersByName[name];
            return getter(this as T);
        }

        /// <summary>
        /// Indexes at or past the count return null; a negative index still throws from the list.
        /// </summary>
        public override object GetField(int index)
        {
            if (index >= GettersByIndex.Count)
            {
                return null;
            }

            var getter = GettersByIndex[index];
            return getter(this as T);
        }

        public override Fields Fields
        {
            get { return _fields; }
        }

        /// <summary>
        /// The same shared instance as Fields, reachable without an object.
        /// </summary>
        public static Fields StaticFields
        {
            get { return _fields; }
        }

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer; no schema is provided.
        /// </summary>
        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the wrapper element followed by one child element per field, named after the
        /// property; each is parsed as the field's RealDataType, so an int? field reads an int, and
        /// fields absent from the XML keep their current values.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            reader.ReadStartElement();
            while (!(reader.NodeType == XmlNodeType.EndElement))
            {
                var name = reader.Name;
                Field field = _fields[name];

                var type = field.RealDataType;

                object o = reader.ReadElementContentAs(type, null);
                SetField(field.Index, o);
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only the child elements and leaves the wrapper to the caller, as IXmlSerializable
        /// expects; null fields are omitted, and ReadXml then leaves them untouched.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            foreach (Field f in Fields)
            {
                object o = GetField(f.Index);
                if (o != null)
                {
                    writer.WriteStartElement(f.Name);
                    writer.WriteValue(o); 
                    writer.WriteEndElement();
                }
            }
        }
    }

    /// <summary>
    /// One entry in the field table, fixed after construction.
    /// </summary>
    public class Field
    {
        public Field(string name, int index, Type dataType, DataFieldAttribute attribute)
        {
            Name = name;
            Index = index;
            DataType = dataType;
            // Unwraps Nullable<T>, so DateTime? gives DateTime; a type such as string is kept as
            // is, because GetUnderlyingType returns null for it.
            RealDataType = Nullable.GetUnderlyingType(dataType) ?? dataType;
            Constant = attribute.Constant;
            HashIgnore = attribute.HashIgnore;
        }

        public string Name { get; private set; }

        public int Index { get; private set; }

        public Type DataType { get; private set; }

        public Type RealDataType { get; private set; }

        public bool Constant { get; private set; }

        public bool HashIgnore { get; private set; }
    }
}
