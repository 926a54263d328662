/*
 * Holds Field objects indexed both by name and by insertion position, plus a separate list of
 * those not marked Constant. Add fills all three stores, so lookups, Count and enumeration stay
 * consistent.
 */
using System.Collections;
using System.Collections.Generic;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
	public class Fields : IEnumerable<Field>
	{
		private readonly Dictionary<string, Field> _fieldsByName = new Dictionary<string, Field>();
		private readonly List<Field> _fieldsByIndex = new List<Field>();

		private readonly List<Field> _mutableFields = new List<Field>();

		internal void Add(Field field)
		{
			// Dictionary.Add throws on a duplicate name before either list is touched, so a
			// rejected field leaves no partial entry.
			_fieldsByName.Add(field.Name, field);
			_fieldsByIndex.Add(field);
			if (!field.Constant)
			{
				_mutableFields.Add(field);
			}
		}

		public Field this[string key]
		{
			get { return _fieldsByName[key]; }
		}

		public Field this[int index]
		{
			get { return _fieldsByIndex[index]; }
		}

		public int Count
		{
			get { return _fieldsByIndex.Count; }
		}

		public IEnumerable<Field> MutableFields
		{
			get {return _mutableFields;}
		}

		public IEnumerator<Field> GetEnumerator()
		{
			return _fieldsByIndex.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
