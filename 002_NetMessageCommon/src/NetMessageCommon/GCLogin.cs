using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Login reply. The required bool result is written even when false.
    /// </summary>
    [ProtoContract(Name = @"GCLogin")]
    [System.Serializable]
    public class GCLogin : IExtensible
    {
        public GCLogin() { }

        private bool _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private string _userName;
        [ProtoMember(2, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private string _token;
        /// <summary>
        /// token and tips are strings. Protobuf has no null value, so either one, if null, cannot
        /// travel as null.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"token", DataFormat = DataFormat.Default)]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }
        private string _tips;
        [ProtoMember(4, IsRequired = true, Name = @"tips", DataFormat = DataFormat.Default)]
        public string tips
        {
            get { return _tips; }
            set { _tips = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
