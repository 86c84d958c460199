/*
 * Protobuf-net message GCQueryGlobalGameInfo carrying a user name, two int lists (gameConfigIds
 * and playerCountOfGameRooms) and two required counts (idlePlayerCount and offLienPlayerCount).
 * The two lists are separate repeated fields, so nothing on the wire ties their entries together.
 * Any pairing by index is up to the code that fills and reads them.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{

    [ProtoContract(Name        = @"GCQueryGlobalGameInfo")]
    [System.Serializable]
	public class GCQueryGlobalGameInfo : IExtensible
	{
		public GCQueryGlobalGameInfo() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private readonly List<int> _gameConfigIds = new List<int>();
        /// <summary>
        /// Not packed: each int is written with its own tag, so the three ids 1, 2 and 3 take six
        /// bytes: 0x10 0x01 0x10 0x02 0x10 0x03.
        /// </summary>
        [ProtoMember(2, Name = @"gameConfigIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> gameConfigIds
		{
			get { return _gameConfigIds; }
		}

		private readonly List<int> _playerCountOfGameRooms = new List<int>();
        [ProtoMember(3, Name = @"playerCountOfGameRooms", DataFormat = DataFormat.TwosComplement)]
        public List<int> playerCountOfGameRooms
		{
			get { return _playerCountOfGameRooms; }
		}

		private int _idlePlayerCount;
        [ProtoMember(4, IsRequired = true, Name = @"idlePlayerCount", DataFormat = DataFormat.TwosComplement)]
		public int idlePlayerCount
		{
			get { return _idlePlayerCount; }
			set { _idlePlayerCount = value; }
		}
		private int _offLienPlayerCount;
        [ProtoMember(5, IsRequired = true, Name = @"offLienPlayerCount", DataFormat = DataFormat.TwosComplement)]
		public int offLienPlayerCount
		{
			get { return _offLienPlayerCount; }
			set { _offLienPlayerCount = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
