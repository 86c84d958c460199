using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Request for ranking entries. Every field is required, so all four are written even when they
    /// hold 0 or the enum's zero value.
    /// </summary>
    [ProtoContract(Name        = @"CGRequestRankingInfos")]
    [System.Serializable]
	public class CGRequestRankingInfos : IExtensible
	{
		public CGRequestRankingInfos() {}
		
		private string _userName;
        [ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private RankingSortType _rankingType;
        [ProtoMember(2, IsRequired = true, Name = @"rankingType", DataFormat = DataFormat.TwosComplement)]
		public RankingSortType rankingType
		{
			get { return _rankingType; }
			set { _rankingType = value; }
		}
		/// <summary>
		/// Signed varint: a value like 10 takes one byte, but any negative value takes ten.
		/// </summary>
		private int _needCount;
        [ProtoMember(3, IsRequired = true, Name = @"needCount", DataFormat = DataFormat.TwosComplement)]
		public int needCount
		{
			get { return _needCount; }
			set { _needCount = value; }
		}
		private int _startIndex;
        [ProtoMember(4, IsRequired = true, Name = @"startIndex", DataFormat = DataFormat.TwosComplement)]
		public int startIndex
		{
			get { return _startIndex; }
			set { _startIndex = value; }
		}
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
