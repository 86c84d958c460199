using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    /// <summary>
    /// Text sent as a string id plus arguments. Repeated fields keep their order on the wire, so
    /// formatParams[n] stays the n-th argument.
    /// </summary>
    [ProtoContract(Name = @"StringTF")]
    [System.Serializable]
    public class StringTF : IExtensible
    {
        public StringTF() { }

        private string _stringId;
        [ProtoMember(1, IsRequired = true, Name = @"stringId", DataFormat = DataFormat.Default)]
        public string stringId
        {
            get { return _stringId; }
            set { _stringId = value; }
        }
        /// <summary>
        /// Readonly and created here, so decoding appends into it and an entry with no arguments
        /// has an empty list.
        /// </summary>
        private readonly List<string> _formatParams = new List<string>();
        [ProtoMember(2, Name = @"formatParams", DataFormat = DataFormat.Default)]
        public List<string> formatParams
        {
            get { return _formatParams; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
