/*
 * A named DataSet whose constraint enforcement starts from EventTable's shared default, which is
 * off unless that static flag is changed.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace ValnoLor.Schema {
	[Serializable]
	[DesignerCategory("Code")]
	public class EventDataSet : DataSet {

        public EventDataSet() : this("Events") { }
		public EventDataSet(string name) : base(name)
		{
			this.EnforceConstraints = EventTable.defaultEnableConstraints;
		}


	}
}
