namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    /// <summary>
    /// Card row: name, camp, class, sex, attack and its costs, passive skill or strategy, whether the
    /// card is private, and its sound and picture resources.
    /// </summary>
    public class Card_Card : LocalBean
    {
        
        /// <summary>
        /// Name of the table file, returned by GetFilename.
        /// </summary>
        public static readonly string data_file = "Card_Card";
        
        public Card_Card()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public string Name
        {
            get;
            private set;
        }
        
        public int Camp
        {
            get;
            private set;
        }
        
        public NetMessageCommon.CardClass Class
        {
            get;
            private set;
        }
        
        public int Sex
        {
            get;
            private set;
        }
        
        public int ATK
        {
            get;
            private set;
        }
        
        public int AttackCost
        {
            get;
            private set;
        }
        
        public int RecuritCost
        {
            get;
            private set;
        }
        
        public int PassiveSkillId
        {
            get;
            private set;
        }
        
        public int StrategyId
        {
            get;
            private set;
        }
        
        public bool PrivateCard
        {
            get;
            private set;
        }
        
        public string FangShouSound
        {
            get;
            private set;
        }
        
        public string CardInHandFaceResPathForUI
        {
            get;
            private set;
        }
        
        public string CardDetailInHandFaceResPathForUI
        {
            get;
            private set;
        }
        
        public string CardInHandFaceResPathForScene
        {
            get;
            private set;
        }
        
        public string CardInCaptureFaceResPathForScene
        {
            get;
            private set;
        }
        
        public string NameBoardInHandResPath
        {
            get;
            private set;
        }
        
        public string NameBoardInCaptureResPath
        {
            get;
            private set;
        }
        
        public string AnimationCardFaceUseSkillEffect
        {
            get;
            private set;
        }
        
        public string AnimationCardFaceUsePassiveSkillEffect
        {
            get;
            private set;
        }
        
        public string AnimationCardFaceNormalAttackEffect
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Fields are read in the table's column order. Adding, removing or moving one read shifts
        /// every field after it. The method always returns true.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.Name = readLocalString();
            this.Camp = readInt();
            // The int is cast without a range check, so a value the enum does not define passes
            // through as an unnamed CardClass.
            this.Class = (NetMessageCommon.CardClass)readInt();
            this.Sex = readInt();
            this.ATK = readInt();
            this.AttackCost = readInt();
            this.RecuritCost = readInt();
            this.PassiveSkillId = readInt();
            this.StrategyId = readInt();
            // The only bool column; it sits between the ids and the string columns, and the read
            // order must keep it there.
            this.PrivateCard = readBool();
            this.FangShouSound = readLocalString();
            this.CardInHandFaceResPathForUI = readLocalString();
            this.CardDetailInHandFaceResPathForUI = readLocalString();
            this.CardInHandFaceResPathForScene = readLocalString();
            this.CardInCaptureFaceResPathForScene = readLocalString();
            this.NameBoardInHandResPath = readLocalString();
            this.NameBoardInCaptureResPath = readLocalString();
            this.AnimationCardFaceUseSkillEffect = readLocalString();
            this.AnimationCardFaceUsePassiveSkillEffect = readLocalString();
            this.AnimationCardFaceNormalAttackEffect = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            // Returns a new empty row, not a copy of this one.
            return new Card_Card();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
