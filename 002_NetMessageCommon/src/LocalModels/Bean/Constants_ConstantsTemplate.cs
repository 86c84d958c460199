/*
 * Holds one row of numeric tuning values from the "Constants_ConstantsTemplate" data file and
 * exposes them as properties that only this class can set. readImpl fills all fifty-four
 * properties in one fixed sequence using the reader calls inherited from LocalBean: readInt for
 * int properties and readFloat for float ones. createBean and GetFilename are overrides, so code
 * that only holds a LocalBean reference can get another instance of this type and learn which data
 * file it maps to. No value is derived, clamped or validated here. Each number is stored exactly
 * as the reader returns it.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    /// <summary>
    /// Each instance is one record. Before readImpl runs, every property keeps its C# default, so
    /// an unloaded instance reads as 0 or 0f everywhere rather than failing.
    /// </summary>
    public class Constants_ConstantsTemplate : LocalBean
    {
        
        /// <summary>
        /// Base name of the backing data file, returned by GetFilename. Because it is static
        /// readonly, every instance reports the same name and nothing can reassign it after type
        /// initialisation.
        /// </summary>
        public static readonly string data_file = "Constants_ConstantsTemplate";
        
        /// <summary>
        /// Does no work. All values arrive later through readImpl, which is why createBean can
        /// build instances with this parameterless form.
        /// </summary>
        public Constants_ConstantsTemplate()
        {
        }
        
        /// <summary>
        /// Record key, and the first value read. Like every property here, its setter is private,
        /// so after loading the values can change only through another readImpl call on the same
        /// object.
        /// </summary>
        public int Id
        {
            get;
            private set;
        }
        
        public float BlockHurt
        {
            get;
            private set;
        }
        
        /// <summary>
        /// The reader calls pass no column name, so this property's name, spelling included, plays
        /// no part in loading. Only its place in readImpl decides which value it gets.
        /// </summary>
        public float BaseCirticalHurt
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Read just before its LowerLimit partner. This class compares neither value with the
        /// other, so which one is larger is left entirely to the data.
        /// </summary>
        public float AttributeAttackAdditionUpperLimit
        {
            get;
            private set;
        }
        
        public float AttributeAttackAdditionLowerLimit
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Same upper-then-lower read order as the other limit pairs. Swapping the two lines in
        /// readImpl would swap the stored values without any error.
        /// </summary>
        public float ActualBlockUpperLimit
        {
            get;
            private set;
        }
        
        public float ActualBlockLowerLimit
        {
            get;
            private set;
        }
        
        public float ActualHurtPercentUpperLimit
        {
            get;
            private set;
        }
        
        public float ActualHurtPercentLowerLimit
        {
            get;
            private set;
        }
        
        /// <summary>
        /// First int after a run of eight floats. The property's type decides which reader call
        /// readImpl uses, so changing it to float means changing its read call to readFloat as
        /// well.
        /// </summary>
        public int PercentTransFactor
        {
            get;
            private set;
        }
        
        public int DefFactor1
        {
            get;
            private set;
        }
        
        public int DefFactor2
        {
            get;
            private set;
        }
        
        public int LevelDiffFactor1
        {
            get;
            private set;
        }
        
        /// <summary>
        /// A float, while LevelDiffFactor1 is an int. The two numbered factors do not share a type,
        /// and each is read with the call that matches its own type.
        /// </summary>
        public float LevelDiffFactor2
        {
            get;
            private set;
        }
        
        public int BlockFactor1
        {
            get;
            private set;
        }
        
        public int CriticalFactor1
        {
            get;
            private set;
        }
        
        public int LevelLimit
        {
            get;
            private set;
        }
        
        public int WeaponMaxStraLevel
        {
            get;
            private set;
        }
        
        public int EnergyRecoverInterval
        {
            get;
            private set;
        }
        
        public float ShieldRecoverPrecentByTime
        {
            get;
            private set;
        }
        
        public float HpStrengthFactor
        {
            get;
            private set;
        }
        
        public float ShieldStrengthFactor
        {
            get;
            private set;
        }
        
        public float AttackStrengthFactor
        {
            get;
            private set;
        }
        
        public float DefStrengthFactor
        {
            get;
            private set;
        }
        
        public float HitStrengthFactor
        {
            get;
            private set;
        }
        
        public float BlockStrengthFactor
        {
            get;
            private set;
        }
        
        public float CriticalStrengthFactor
        {
            get;
            private set;
        }
        
        public float ToughnessStrengthFactor
        {
            get;
            private set;
        }
        
        public float IceAttackStrengthFactor
        {
            get;
            private set;
        }
        
        public float IceDefStrengthFactor
        {
            get;
            private set;
        }
        
        public float FireAttackStrengthFactor
        {
            get;
            private set;
        }
        
        public float FireDefStrengthFactor
        {
            get;
            private set;
        }
        
        public float ThunderAttackStrengthFactor
        {
            get;
            private set;
        }
        
        public float ThunderDefStrengthFactor
        {
            get;
            private set;
        }
        
        public float SkillAttackFactor
        {
            get;
            private set;
        }
        
        public int ReviveCost
        {
            get;
            private set;
        }
        
        public int DoubleHitDefaultDecrValue
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Read before the Start2 value, so the stored order is 3 then 2. Keeping both lines in
        /// that order is what binds each value to the right property.
        /// </summary>
        public float BattleReportRemainHpRateStart3
        {
            get;
            private set;
        }
        
        public float BattleReportRemainHpRateStart2
        {
            get;
            private set;
        }
        
        public int LevelReviveTimes
        {
            get;
            private set;
        }
        
        public int WeaponMaxLevel
        {
            get;
            private set;
        }
        
        public float PvePlayerDamageDecreaseParameter
        {
            get;
            private set;
        }
        
        public float PveMonsterDamageIncreaseParameter
        {
            get;
            private set;
        }
        
        public float PvePlayDamageDecreaseLimit
        {
            get;
            private set;
        }
        
        public float PveMonsterDamageIncreaseLimit
        {
            get;
            private set;
        }
        
        public float PvpRecommendStrengthParameter
        {
            get;
            private set;
        }
        
        public float PvpPlayerDamageDecreaseParameter
        {
            get;
            private set;
        }
        
        public float PvpOpponentDamageIncreaseParameter
        {
            get;
            private set;
        }
        
        public float PvpPlayerDamageDecreaseLimit
        {
            get;
            private set;
        }
        
        public float PvpOpponentDamageIncreaseLimit
        {
            get;
            private set;
        }
        
        public int FirstAoyiLevel
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Three separate float properties rather than an array. They are the last values read, in
        /// 01, 02, 03 order.
        /// </summary>
        public float LevelViewRecommendFightPower01
        {
            get;
            private set;
        }
        
        public float LevelViewRecommendFightPower02
        {
            get;
            private set;
        }
        
        public float LevelViewRecommendFightPower03
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Binds values purely by position: each read consumes the next value, whatever its column.
        /// For example, inserting a readFloat after BlockHurt would give BaseCirticalHurt the
        /// inserted column's value and shift every later property by one, ending with
        /// LevelViewRecommendFightPower03 holding what was meant for a new column.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.BlockHurt = readFloat();
            this.BaseCirticalHurt = readFloat();
            this.AttributeAttackAdditionUpperLimit = readFloat();
            this.AttributeAttackAdditionLowerLimit = readFloat();
            this.ActualBlockUpperLimit = readFloat();
            this.ActualBlockLowerLimit = readFloat();
            this.ActualHurtPercentUpperLimit = readFloat();
            this.ActualHurtPercentLowerLimit = readFloat();
            // Switches from readFloat to readInt here. The exact int/float pattern of these calls
            // is the row layout this type expects.
            this.PercentTransFactor = readInt();
            this.DefFactor1 = readInt();
            this.DefFactor2 = readInt();
            this.LevelDiffFactor1 = readInt();
            // A single float read between int reads: LevelDiffFactor1 above and BlockFactor1 below
            // both use readInt.
            this.LevelDiffFactor2 = readFloat();
            this.BlockFactor1 = readInt();
            this.CriticalFactor1 = readInt();
            this.LevelLimit = readInt();
            this.WeaponMaxStraLevel = readInt();
            this.EnergyRecoverInterval = readInt();
            this.ShieldRecoverPrecentByTime = readFloat();
            this.HpStrengthFactor = readFloat();
            this.ShieldStrengthFactor = readFloat();
            this.AttackStrengthFactor = readFloat();
            this.DefStrengthFactor = readFloat();
            this.HitStrengthFactor = readFloat();
            this.BlockStrengthFactor = readFloat();
            this.CriticalStrengthFactor = readFloat();
            this.ToughnessStrengthFactor = readFloat();
            this.IceAttackStrengthFactor = readFloat();
            this.IceDefStrengthFactor = readFloat();
            this.FireAttackStrengthFactor = readFloat();
            this.FireDefStrengthFactor = readFloat();
            this.ThunderAttackStrengthFactor = readFloat();
            this.ThunderDefStrengthFactor = readFloat();
            this.SkillAttackFactor = readFloat();
            // Two int reads interrupt the long float run. The reads after them return to readFloat
            // until LevelReviveTimes.
            this.ReviveCost = readInt();
            this.DoubleHitDefaultDecrValue = readInt();
            this.BattleReportRemainHpRateStart3 = readFloat();
            this.BattleReportRemainHpRateStart2 = readFloat();
            this.LevelReviveTimes = readInt();
            this.WeaponMaxLevel = readInt();
            this.PvePlayerDamageDecreaseParameter = readFloat();
            this.PveMonsterDamageIncreaseParameter = readFloat();
            this.PvePlayDamageDecreaseLimit = readFloat();
            this.PveMonsterDamageIncreaseLimit = readFloat();
            this.PvpRecommendStrengthParameter = readFloat();
            this.PvpPlayerDamageDecreaseParameter = readFloat();
            this.PvpOpponentDamageIncreaseParameter = readFloat();
            this.PvpPlayerDamageDecreaseLimit = readFloat();
            this.PvpOpponentDamageIncreaseLimit = readFloat();
            this.FirstAoyiLevel = readInt();
            this.LevelViewRecommendFightPower01 = readFloat();
            this.LevelViewRecommendFightPower02 = readFloat();
            this.LevelViewRecommendFightPower03 = readFloat();
            // Returns true unconditionally once all fifty-four reads have run. This method
            // performs no range or consistency check of its own.
            return true;
        }
        
        /// <summary>
        /// Returns a new, unfilled instance of this concrete type, so a caller holding only
        /// LocalBean can produce another Constants_ConstantsTemplate without naming the class.
        /// </summary>
        public override LocalBean createBean()
        {
            return new Constants_ConstantsTemplate();
        }
        
        /// <summary>
        /// Returns data_file, so every instance gives the same file name.
        /// </summary>
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
