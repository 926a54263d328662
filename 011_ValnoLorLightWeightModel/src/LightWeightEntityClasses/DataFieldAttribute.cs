/*
 * Attribute usable only on properties, carrying two settable flags, Constant and HashIgnore, both
 * false unless set where the attribute is applied.
 */
using System;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
	[AttributeUsage(AttributeTargets.Property)]
	public class DataFieldAttribute : Attribute
	{
		private bool _constant;
		private bool _hashIgnore;
		public bool Constant
		{
			get
			{
				return this._constant;
			}
			set
			{
				this._constant = value;
			}
		}
		public bool HashIgnore
		{
			get
			{
				return this._hashIgnore;
			}
			set
			{
				this._hashIgnore = value;
			}
		}
	}
}
