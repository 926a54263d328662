/*
 * An odds entity sent from server to client. It extends OddsEntityLight with two participant info
 * strings, a web request id, custom data and a creation time, each serialized for protobuf (tags 1
 * to 5), data contracts and DataField. FromOddsEntityLight builds one from a plain odds entity by
 * copying its listed fields by index, and the copy constructor leaves copying to the base class.
 */
using System;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Schema;
using System.Data;
using Newtonsoft.Json;
using ProtoBuf;
using System.Runtime.Serialization;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    /// <summary>
    /// This is special odds entity that is sent from the server to the client.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class ServerOddsEntityLight : OddsEntityLight
    {
        #region Private fields

        private String _participant1Info;
        private String _participant2Info;
        private String _webRequestId;
        private String _customData;
        /// <summary>
        /// Stays at default(DateTime) unless it is set.
        /// </summary>
        private DateTime _created;

        #endregion

        #region Public Properties
        [ProtoMember(1)]
        [DataField]
        [DataMember]
        public string Participant1Info
        {
            get { return _participant1Info; }
            set { _participant1Info = value; }
        }

        [ProtoMember(2)]
        [DataField]
        [DataMember]
        public string Participant2Info
        {
            get { return _participant2Info; }
            set { _participant2Info = value; }
        }


        [ProtoMember(3)]
        [DataMember]
        [DataField]
        public string WebRequestId
        {
            get { return _webRequestId; }
            set { _webRequestId = value; }
        }

        [ProtoMember(4)]
        [DataMember]
        [DataField]
        public string CustomData
        {
            get { return _customData; }
            set { _customData = value; }
        }

        [ProtoMember(5)]
        [DataMember]
        [DataField]
        public DateTime Created
        {
            get { return _created; }
            set { _created = value; }
        }

        #endregion


        /// <summary>
        /// Creates an empty instance, then copies each field in oe.Fields by its index through
        /// GetField and SetField. The five properties added here stay unset unless that field list
        /// covers them.
        /// </summary>
        public static ServerOddsEntityLight FromOddsEntityLight(OddsEntityLight oe)
        {
            ServerOddsEntityLight soe = new ServerOddsEntityLight();
            //copy data from oe to soe
            foreach (Field f in oe.Fields) {
                soe.SetField(f.Index, oe.GetField(f.Index));
            }

            return soe;
        }

        #region Construtors
        public ServerOddsEntityLight()
        {
        }

      

        /// <summary>
        /// No field is assigned in this class; all copying happens in the OddsEntityLight copy
        /// constructor.
        /// </summary>
        public ServerOddsEntityLight(ServerOddsEntityLight other)
            : base(other)
        {

        }
        #endregion

    }
}
