using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ProtoBuf;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    #region Class EntityBase
    
    /// <summary>
    /// Base class which holds serialization + clone methods
    /// </summary>	
    [ProtoContract]
    [DataContract]
    [ProtoInclude(16, typeof(ArbEntityLight))]
    [ProtoInclude(17, typeof(MatchEntityLight))]
    [ProtoInclude(18, typeof(ArbOddsEntityLight))]
    [ProtoInclude(19, typeof(OddsEntityLight))]
    [ProtoInclude(20, typeof(ParticipantEntityLight))]
    [ProtoInclude(21, typeof(MatchParticipantEntityLight))]    
    [ProtoInclude(22, typeof(ValueBetEntityLight))]
    [ProtoInclude(23, typeof(BetOddsEntityLight))]
    [Serializable]
    public abstract class EntityLightBase : IEntityLight, IXmlSerializable, IComparable<EntityLightBase>
    {
        public abstract void SetField(string name, Object value);
        public abstract void SetField(int index, Object value);
        public abstract Object GetField(string name);
        public abstract Object GetField(int index);

        /// <summary>
        /// Returns the fields collection for this entity
        /// </summary>
        public abstract Fields Fields
        {
            get;
        }

        public abstract XmlSchema GetSchema();
        public abstract void ReadXml(XmlReader reader);
        public abstract void WriteXml(XmlWriter writer);

        /// <summary>
        /// Same as primary key in db, used for identifying unique entries.
        /// </summary>
        public abstract string ID { get; }

        public abstract EntityLightBase Clone();

        #region IComparable Members
        /// <summary>
        /// Based on the primary keys
        /// (Note, it's not necessarily based on every single field)
        /// </summary>
        /// <returns></returns>
        public int CompareTo(EntityLightBase other)
        {
            // Ordering uses only ID, so two entities with the same ID sort as equal even when
            // other fields differ. A null ID throws here, and so does a null other.
            return ID.CompareTo(other.ID);
        }
        #endregion

        public override bool Equals(object obj)
        {
            if (obj is EntityLightBase)
            {
                // Equality requires the same runtime type name; two types with the same name in
                // different namespaces would still pass this check.
                if (!obj.GetType().Name.Equals(this.GetType().Name))
                    return false;

                return Equals((EntityLightBase)obj);
            }

            return false;
        }

        /// <summary>
        /// Compares every field
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(EntityLightBase other)
        {
            // Compares field by field through the shared delegates. Both sides are read with this
            // entity's field indexes, so other must be of the same type or the indexes will not
            // line up.
            foreach (var f in Fields)
            {
                // A null field on this side matches only a null on the other side; a non-null
                // value uses its own Equals, so reference types without value equality compare by
                // reference.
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

        public override int GetHashCode()
        {
            // The hash depends only on ID, which is consistent with Equals because entities that
            // are equal in every field share an ID. Changing the ID while the entity sits in a
            // hashed collection makes it unreachable there.
            return ID != null ? ID.GetHashCode() : 0;
        }

        public bool MutableFieldsEquals(EntityLightBase other)
        {
            // Same null-aware comparison as Equals, limited to the fields that Fields exposes as
            // mutable.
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

        public bool ConstantFieldsEquals(EntityLightBase other)
        {
            // Compares only the fields marked Constant on their DataField attribute, such as the
            // identifying columns of an arb.
            foreach (var f in Fields.Where(f => f.Constant))
            {
                // The null check looks the field up by name, but the compare below uses its index.
                // Both resolve to the same getter.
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

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(500);
            // Values are appended with no separator, so different field values can produce the
            // same string; for example "ab"+"c" and "a"+"bc".
            foreach (var f in Fields)
            {
                var val = GetField(f.Index);
                sb.Append(val);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same as tostring but leave out unwanted fields
        /// </summary>
        /// <returns></returns>
        public string StringForHash()
        {
            StringBuilder sb = new StringBuilder(500);
            // Fields flagged HashIgnore are left out, so changes to them do not alter this string.
            foreach (var f in Fields.Where(f => !f.HashIgnore))
            {
                var val = GetField(f.Index);
                sb.Append(val);
            }

            var s = sb.ToString();

            return s;
        }
    }
    #endregion

    #region Class EntityBase<T>
    /// <summary>
    /// Generic implementations of the IEntity methods by Reflection
    /// </summary>
    [ProtoContract]
    [DataContract]
    [Serializable]
    public abstract class EntityLightBase<T> : EntityLightBase where T : class
    {
        #region Static

        /// <summary>
        /// Maps property names to delegates that set the property
        /// </summary>
        static readonly Dictionary<string, Action<T, Object>> SettersByName = new Dictionary<string, Action<T, Object>>();
        /// <summary>
        /// Maps property index to delegates that set the property
        /// </summary>
        static readonly List<Action<T, Object>> SettersByIndex = new List<Action<T, Object>>();

        /// <summary>
        /// Maps property names to delegates that get the property
        /// </summary>
        static readonly Dictionary<string, Func<T, Object>> GettersByName = new Dictionary<string, Func<T, Object>>();
        /// <summary>
        /// Maps property index to delegates that get the property
        /// </summary>
        static readonly List<Func<T, Object>> GettersByIndex = new List<Func<T, Object>>();

        /// <summary>
        /// List of data fields for this class
        /// </summary>
        static readonly Fields _fields = new Fields();

        /// <summary>
        /// Static constructor that populates the dictionaries via reflection
        /// </summary>
        static EntityLightBase()
        {
            // Runs once per closed generic type, so each entity class T gets its own delegate
            // tables and Fields list.
            InitializeDelegates();
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        protected EntityLightBase() { }

        /// <summary>
        /// Constructor which clones from an existing entity
        /// </summary>
        /// <param name="other"></param>
        protected EntityLightBase(IEntityLight other)
            : this()
        {
            // Copies every data field through the setters. Values are assigned as they are, so
            // reference-typed fields end up shared between the copy and the original.
            foreach (var f in other.Fields)
            {
                SetFieldInternal(f.Index, other.GetField(f.Index));
            }
        }

        /// <summary>
        /// Checks whether this is a data field or not (by looking for [DataField] attribute)
        /// </summary>
        /// <param name="pi"></param>
        /// <returns></returns>
        static bool IsDataField(System.Reflection.PropertyInfo pi)
        {
            // Inherited attributes count, so overridden properties stay data fields.
            return pi.GetCustomAttributes(typeof(DataFieldAttribute), true).Any();
        }

        /// <summary>
        /// Returns the data field attribute on a propertyinfo
        /// </summary>
        /// <param name="pi"></param>
        /// <returns></returns>
        static DataFieldAttribute GetDataFieldAttribute(System.Reflection.PropertyInfo pi)
        {
            return pi.GetCustomAttributes(typeof(DataFieldAttribute), true).First() as DataFieldAttribute;
        }

        /// <summary>
        /// Setup delegates for getters/setteres
        /// </summary>
        static void InitializeDelegates()
        {
            var objectType = typeof(T);
            // Field order follows GetProperties, and each field's index is its position in this
            // list. Protobuf and data-contract members are numbered separately and do not depend
            // on it.
            var pis = objectType.GetProperties().Where(IsDataField).ToList();

            foreach (var pi in pis)
            {
                var getterInfo = pi.GetGetMethod();
                var setterInfo = pi.GetSetMethod();

                var getter = ConstructGetterDelegate<T>(getterInfo);
                var setter = ConstructSetterDelegate<T>(setterInfo);
                // Derives the field name from the getter's name, such as get_MatchID giving
                // MatchID.
                var name = getterInfo.Name.Replace("get_", "");

                // The index is taken before the setter is added, so it equals the field's position
                // in both index lists. Every data field needs a public getter and setter, or this
                // line throws.
                _fields.Add(new Field(name, SettersByIndex.Count, setterInfo.GetParameters()[0].ParameterType, GetDataFieldAttribute(pi)));

                // A duplicate property name throws here while the static constructor runs, which
                // makes the type unusable.
                GettersByName.Add(name, getter);
                GettersByIndex.Add(getter);

                SettersByName.Add(name, setter);
                SettersByIndex.Add(setter);
            }
        }


        /// <summary>
        /// Constructs and returns a setter delegate for a given property
        /// </summary>
        /// <typeparam name="U"></typeparam>
        /// <param name="method"></param>
        /// <returns></returns>
        static Action<U, Object> ConstructSetterDelegate<U>(System.Reflection.MethodInfo method) where U : class
        {
            // Looks up the helper through reflection so that the property's value type can be
            // supplied as a generic argument at run time.
            var constructHelperMethod = typeof(EntityLightBase<U>).GetMethod("ConstructSetterDelegateHelper", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var genericHelper = constructHelperMethod.MakeGenericMethod(typeof(U), method.GetParameters()[0].ParameterType);

            var ret = genericHelper.Invoke(null, new object[] { method });
            return (Action<U, Object>)ret;
        }

        /// <summary>
        /// Constructs the setter helper delegate
        /// </summary>
        /// <typeparam name="TTarget"></typeparam>
        /// <typeparam name="TParam"></typeparam>
        /// <param name="method"></param>
        /// <returns></returns>
        static Action<TTarget, Object> ConstructSetterDelegateHelper<TTarget, TParam>(System.Reflection.MethodInfo method) where TTarget : class
        {
            // A typed open-instance delegate avoids the cost of MethodInfo.Invoke on every call.
            var action = (Action<TTarget, TParam>)Delegate.CreateDelegate(typeof(Action<TTarget, TParam>), method);

            // The cast is an unbox or a cast to TParam, so a value of the wrong type, or null for
            // a value-typed field, throws InvalidCastException or NullReferenceException.
            return (target, param) => action(target, (TParam)param);
        }

        /// <summary>
        /// Constructs and returns a getter delegate for a given property
        /// </summary>
        /// <typeparam name="U"></typeparam>
        /// <param name="method"></param>
        /// <returns></returns>
        static Func<U, Object> ConstructGetterDelegate<U>(System.Reflection.MethodInfo method) where U : class
        {
            var constructHelperMethod = typeof(EntityLightBase<U>).GetMethod("ConstructGetterDelegateHelper", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var genericHelper = constructHelperMethod.MakeGenericMethod(typeof(U), method.ReturnType);

            var ret = genericHelper.Invoke(null, new object[] { method });
            return (Func<U, Object>)ret;
        }

        /// <summary>
        /// Constructs the getter helper delegate
        /// </summary>
        /// <typeparam name="TTarget"></typeparam>
        /// <typeparam name="TReturn"></typeparam>
        /// <param name="method"></param>
        /// <returns></returns>
        static Func<TTarget, Object> ConstructGetterDelegateHelper<TTarget, TReturn>(System.Reflection.MethodInfo method) where TTarget : class
        {
            var function = (Func<TTarget, TReturn>)Delegate.CreateDelegate(typeof(Func<TTarget, TReturn>), method);

            // Wrapping the typed getter boxes value-type results into object.
            return (target) => function(target);
        }


        /// <summary>
        /// Sets a value via delegate
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        void SetFieldInternal(int index, object value)
        {
            var setter = SettersByIndex[index];
            // An index outside the list throws ArgumentOutOfRangeException, unlike GetField.
            setter(this as T, value);
        }

        /// <summary>
        /// Sets a value via delegate
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public override void SetField(string name, Object value)
        {
            // An unknown name throws KeyNotFoundException, whereas GetField(string) returns null.
            var setter = SettersByName[name];
            setter(this as T, value);
        }

        /// <summary>
        /// Sets a value via delegate
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public override void SetField(int index, Object value)
        {
            SetFieldInternal(index, value);
        }

        /// <summary>
        /// Returns a value via a delegate
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override Object GetField(String name)
        {
            // Unknown names return null rather than throw, so a missing field reads the same as a
            // null value.
            if (!GettersByName.ContainsKey(name))
            {
                return null;
            }

            var getter = GettersByName[name];
            return getter(this as T);
        }

        /// <summary>
        /// Returns a value via a delegate
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override object GetField(int index)
        {
            // An index past the end returns null, while a negative index still throws.
            if (index >= GettersByIndex.Count)
            {
                return null;
            }

            var getter = GettersByIndex[index];
            return getter(this as T);
        }

        /// <summary>
        /// Returns the fields for this entity
        /// </summary>
        public override Fields Fields
        {
            get { return _fields; }
        }

        /// <summary>
        /// Returns the static fields for this entity
        /// </summary>
        public static Fields StaticFields
        {
            get { return _fields; }
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Implementation of IXmlSerializable to serialize easily without XMLSerializer, for faster deserialization
        /// </summary>
        /// <returns></returns>
        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Implementation of IXmlSerializable to serialize easily without XMLSerializer, for faster deserialization
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // move onto first property inside entity
            reader.ReadStartElement();

            // Reads child elements until the entity's closing tag. Every element name must be a
            // known field, or the lookup in _fields fails. An empty self-closing entity element
            // does not fit this sequence of reads.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                var propertyName = reader.Name;

                Field myField = _fields[propertyName];
                var propType = myField.RealDataType;

                // The content is parsed with the field's real type, which is taken from the Field
                // object.
                var data = reader.ReadElementContentAs(propType, null);
                SetField(myField.Index, data);
            }

            // read away the end of the entity element
            reader.ReadEndElement();
        }

        /// <summary>
        /// Implementation of IXmlSerializable to serialize easily without XMLSerializer, for faster deserialization
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXml(XmlWriter writer)
        {
            foreach (Field field in Fields)
            {
                var val = GetField(field.Index);

                // Null fields are left out of the output, and ReadXml then leaves them at their
                // default values.
                if (val != null)
                {
                    writer.WriteStartElement(field.Name);
                    writer.WriteValue(val);
                    writer.WriteEndElement();
                }
            }
        }

        #endregion
    }
    #endregion
}
