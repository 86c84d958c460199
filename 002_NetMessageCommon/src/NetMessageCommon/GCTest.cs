using ProtoBuf;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCTest")]
    [System.Serializable]
    public class GCTest : IExtensible
    {
        public GCTest() { }

        private string _response;
        /// <summary>
        /// Single string at tag 1, with wire key (1 &lt;&lt; 3) | 2 = 10, then a varint length and
        /// the UTF-8 bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"response", DataFormat = DataFormat.Default)]
        public string response
        {
            get { return _response; }
            set { _response = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
