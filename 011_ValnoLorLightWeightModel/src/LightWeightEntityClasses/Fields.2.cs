/*
 * Holds Field objects indexed both by name and by insertion order, and separately keeps those
 * whose Constant flag is false. Only the assembly-internal Add fills it, so all three collections
 * stay in step.
 */
using System.Collections.Generic;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
	public class Fields : IEnumerable<Field>
	{
		private readonly Dictionary<string, Field> _fieldsByName = new Dictionary<string, Field>();

		private readonly List<Field> _fieldsByIndex = new List<Field>();

		private readonly List<Field> _mutableFields = new List<Field>();

		public Field this[string key]
		{
			get
			{
				return this._fieldsByName[key];
			}
		}

		public Field this[int index]
		{
			get
			{
				return this._fieldsByIndex[index];
			}
		}

		public int Count
		{
			get
			{
				return this._fieldsByIndex.Count;
			}
		}

		public IEnumerable<Field> MutableFields
		{
			get
			{
				return this._mutableFields;
			}
		}

		internal void Add(Field field)
		{
			// Adding to the dictionary first means a duplicate name throws before either list
			// changes.
			this._fieldsByName.Add(field.Name, field);
			this._fieldsByIndex.Add(field);
			if (!field.Constant)
			{
				this._mutableFields.Add(field);
			}
		}

		/// <summary>
		/// Enumeration follows insertion order and includes constant fields.
		/// </summary>
		public IEnumerator<Field> GetEnumerator()
		{
			return this._fieldsByIndex.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
