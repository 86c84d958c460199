using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [ProtoContract(Name = @"GCEnterRoom")]
    [System.Serializable]
    public class GCEnterRoom : IExtensible
    {
        public GCEnterRoom() { }

        /// <summary>
        /// Nested submessage, written length-prefixed. It is marked required, while the list at tag
        /// 2 is optional and may be empty.
        /// </summary>
        private AccountPosition _targetPosition;
        [ProtoMember(1, IsRequired = true, Name = @"targetPosition", DataFormat = DataFormat.Default)]
        public AccountPosition targetPosition
        {
            get { return _targetPosition; }
            set { _targetPosition = value; }
        }
        /// <summary>
        /// Get-only and never null, and the deserializer appends to it. With no entries, nothing is
        /// written for tag 2.
        /// </summary>
        private readonly List<int> _tableIndexList = new List<int>();
        [ProtoMember(2, Name = @"tableIndexList", DataFormat = DataFormat.TwosComplement)]
        public List<int> tableIndexList
        {
            get { return _tableIndexList; }
        }
        private bool _isReloginToGame;
        [ProtoMember(3, IsRequired = true, Name = @"isReloginToGame", DataFormat = DataFormat.Default)]
        public bool isReloginToGame
        {
            get { return _isReloginToGame; }
            set { _isReloginToGame = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
