using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [ProtoContract(Name        = @"CGRequestAccountInfos")]
    [System.Serializable]
	public class CGRequestAccountInfos : IExtensible
	{
		public CGRequestAccountInfos() {}
		
		/// <summary>
		/// Ids are appended to this get-only list. It is not required, so an empty list writes no
		/// bytes.
		/// </summary>
		private readonly List<long> _userIds = new List<long>();
        [ProtoMember(1, Name = @"userIds", DataFormat = DataFormat.TwosComplement)]
		public List<long> userIds
		{
			get { return _userIds; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
