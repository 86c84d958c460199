using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Reply to a token login. Both flags are required bools, so false is written explicitly for
    /// each.
    /// </summary>
    [ProtoContract(Name = @"GCTokenLogin")]
    [System.Serializable]
    public class GCTokenLogin : IExtensible
    {
        public GCTokenLogin() { }

        private bool _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private bool _isClientReconnect;
        /// <summary>
        /// Key (2 &lt;&lt; 3) | 0 = 16, followed by one byte that is 0 or 1.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"isClientReconnect", DataFormat = DataFormat.Default)]
        public bool isClientReconnect
        {
            get { return _isClientReconnect; }
            set { _isClientReconnect = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
