/*
 * Protobuf-net message GCCompetitionResult carrying nine members: user name, gameConfigId,
 * ranking, an isWeedOut flag, a repeated PlayerAttributeKeyValue list, a 64-bit matchScore,
 * currentNumberOfGame, hasNextRound and playerCountNeedForNextRound. Every member except the list
 * is required, so each is written even at its default value. The list is get-only and filled in
 * place.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon
{

    [ProtoContract(Name        = @"GCCompetitionResult")]
    [System.Serializable]
	public class GCCompetitionResult : IExtensible
	{
		public GCCompetitionResult() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private int _gameConfigId;
        [ProtoMember(2, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
		public int gameConfigId
		{
			get { return _gameConfigId; }
			set { _gameConfigId = value; }
		}
		private int _ranking;
        [ProtoMember(3, IsRequired = true, Name = @"ranking", DataFormat = DataFormat.TwosComplement)]
		public int ranking
		{
			get { return _ranking; }
			set { _ranking = value; }
		}
		private bool _isWeedOut;
        [ProtoMember(4, IsRequired = true, Name = @"isWeedOut", DataFormat = DataFormat.Default)]
		public bool isWeedOut
		{
			get { return _isWeedOut; }
			set { _isWeedOut = value; }
		}
		/// <summary>
		/// Entries are appended during deserialization, each as a length-prefixed sub-message under
		/// tag 5; an empty list adds no bytes.
		/// </summary>
		private readonly List<PlayerAttributeKeyValue> _bonusPlayerAttributeKeyValues = new List<PlayerAttributeKeyValue>();
        [ProtoMember(5, Name = @"bonusPlayerAttributeKeyValues", DataFormat = DataFormat.Default)]
        public List<PlayerAttributeKeyValue> bonusPlayerAttributeKeyValues
		{
			get { return _bonusPlayerAttributeKeyValues; }
		}

		/// <summary>
		/// A long with TwosComplement is a plain varint of up to ten bytes; 1000 encodes as tag
		/// 0x30 then 0xE8 0x07.
		/// </summary>
		private long _matchScore;
        [ProtoMember(6, IsRequired = true, Name = @"matchScore", DataFormat = DataFormat.TwosComplement)]
		public long matchScore
		{
			get { return _matchScore; }
			set { _matchScore = value; }
		}
		private int _currentNumberOfGame;
        [ProtoMember(7, IsRequired = true, Name = @"currentNumberOfGame", DataFormat = DataFormat.TwosComplement)]
		public int currentNumberOfGame
		{
			get { return _currentNumberOfGame; }
			set { _currentNumberOfGame = value; }
		}
		private bool _hasNextRound;
        /// <summary>
        /// Required bool at field 8, so false is sent explicitly as tag 0x40 then 0x00.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"hasNextRound", DataFormat = DataFormat.Default)]
		public bool hasNextRound
		{
			get { return _hasNextRound; }
			set { _hasNextRound = value; }
		}
		private int _playerCountNeedForNextRound;
        /// <summary>
        /// Field 9 has tag 0x48; values up to 127 fit in one byte after it.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name = @"playerCountNeedForNextRound", DataFormat = DataFormat.TwosComplement)]
		public int playerCountNeedForNextRound
		{
			get { return _playerCountNeedForNextRound; }
			set { _playerCountNeedForNextRound = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
