using System;
using System.Runtime.Serialization;
using ValnoLor.LightWeightModel;
using ValnoLor.Common;
namespace ValnoLor.LightWeightModel.LightWeightEntityClasses{
	/// <summary>
	/// Generic entity class which represents the entity 'ArbOdds'.
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract, DataContract]
	public class ArbOddsEntityLight : EntityLightBase<ArbOddsEntityLight>
	{
	    #region Members

        /// <summary>
        /// Cache for ID; stays null until ID is first read.
        /// </summary>
        private string id;
        #endregion

    	#region Class Property Declarations
        /// <summary>
        /// Proto member numbers 1 to 3 are the wire tags; changing them breaks reading data already
        /// serialized.
        /// </summary>
        [DataField(Constant = true)]
        [DataMember, ProtoBuf.ProtoMember(1)]
        public string ArbID { get; set; }
        
 
        [DataMember, ProtoBuf.ProtoMember(2)]
        [DataField(Constant = true)]
        
        public string OddsID { get; set; }
        
 
        [DataField(Constant = true)]
        [DataMember, ProtoBuf.ProtoMember(3)]
        
        public int ColumnIndex { get; set; }
        
 

        #endregion
		#region Class Constructors

		public ArbOddsEntityLight()
		{
		}
		        
	    public ArbOddsEntityLight(ArbOddsEntityLight other) : base(other)
	    {
        }

	    #endregion
        #region Clone methods

        /// <summary> CloneImplementation() implementation. See remarks in base class what this method should implement. If this type is inherited, override this method to return a new instance of this entity's type using the copy constructor. </summary>
        /// <remarks>See Base class for further remarks.</remarks>
        /// <returns>new instance of the same type as this instance, containing all field values of this instance</returns>
        public override EntityLightBase Clone()
        {
	        return new ArbOddsEntityLight(this);   
        }
        #endregion

        

        #region Custom Property Declarations

        /// <summary>
        /// Without DataMember or ProtoMember attributes, Odds and Arb are not written by either
        /// serializer.
        /// </summary>
        public OddsEntityLight Odds { get; set; }
        public ArbEntityLight Arb { get; set; }

        #endregion

        public override string ID
        {
            // Hashed on first read and cached, so changing ArbID or OddsID afterwards does not
            // change ID.
            get { return id ?? (id = MD5.Calculate(ArbID + OddsID)); }
        }
	}
}
