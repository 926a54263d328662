using System;
namespace ValnoLor.LightWeightModel.LightWeightEntityClasses{
	public class Field
	{
	    /// <summary>
	    /// attribute must not be null; its flags are read here.
	    /// </summary>
	    public Field(string name, int index, Type dataType, DataFieldAttribute attribute)
	    {
	        Name = name;
	        Index = index;
	        DataType = dataType;
	        // Unwraps Nullable types, e.g. int? gives int; other types pass through unchanged.
	        RealDataType = Nullable.GetUnderlyingType(dataType) ?? dataType;
            Constant = attribute.Constant;
            HashIgnore = attribute.HashIgnore;
	    }

		#region Class Property Declarations
		/// <summary> Name of the field</summary>
		public string Name { get; private set; }
		/// <summary> Index of the field</summary>
		public int Index { get; private set; }
		/// <summary> Data type of the field </summary>
		public Type DataType { get; private set; }

		public Type RealDataType { get; private set; }

        public bool Constant { get; private set; }


	    public bool HashIgnore { get; private set; }

	    #endregion
	}
}
