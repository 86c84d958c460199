/*
 * Holds one skill record from the "Example_SkillGroupTemplate" data file. readImpl reads
 * twenty-three values in fixed order, mixing plain ints, floats and strings with an int array, a
 * string array and four Hashtables. The properties have private setters, so the object is filled
 * only by readImpl. createBean and GetFilename let a LocalBean holder make another instance and
 * learn the file name.
 */
namespace LocalModels.Bean
{
    using System.Collections;
    using UnityEngine;
    
    
    public class Example_SkillGroupTemplate : LocalBean
    {
        
        public static readonly string data_file = "Example_SkillGroupTemplate";
        
        public Example_SkillGroupTemplate()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public string SkillName
        {
            get;
            private set;
        }
        
        public int SkillAttrAttackType
        {
            get;
            private set;
        }
        
        public int WeaponType
        {
            get;
            private set;
        }
        
        public int SkillType
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Filled by readIntArray, which takes no argument here, unlike the string array read that
        /// passes ";". The element count depends only on the data.
        /// </summary>
        public int[] FightBackParam
        {
            get;
            private set;
        }
        
        public int BaseSkillID
        {
            get;
            private set;
        }
        
        public int SkillLevel
        {
            get;
            private set;
        }
        
        public string SkillDescription
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Read with readStringArray, with ";" passed as its argument.
        /// </summary>
        public string[] SkillDetails
        {
            get;
            private set;
        }
        
        public string SkillDamageDescription
        {
            get;
            private set;
        }
        
        public int OpponentDistance
        {
            get;
            private set;
        }
        
        /// <summary>
        /// CanCancel, CanBreakOthers and CanControl are stored as int, not bool, so callers compare
        /// numbers rather than test a flag. They are read in that order.
        /// </summary>
        public int CanCancel
        {
            get;
            private set;
        }
        
        public int CanBreakOthers
        {
            get;
            private set;
        }
        
        public int CanControl
        {
            get;
            private set;
        }
        
        public float HitDistance
        {
            get;
            private set;
        }
        
        /// <summary>
        /// An untyped System.Collections.Hashtable: its keys and values come back as object and
        /// must be cast by callers. The same holds for AttackingBuff, FinishingAttackBuff and Cost,
        /// all filled by readHashtable.
        /// </summary>
        public System.Collections.Hashtable PreparingAttackBuff
        {
            get;
            private set;
        }
        
        public System.Collections.Hashtable AttackingBuff
        {
            get;
            private set;
        }
        
        public System.Collections.Hashtable FinishingAttackBuff
        {
            get;
            private set;
        }
        
        public float CoolDown
        {
            get;
            private set;
        }
        
        public System.Collections.Hashtable Cost
        {
            get;
            private set;
        }
        
        public string Icon
        {
            get;
            private set;
        }
        
        public int SkillFactor
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Each read takes the next value in sequence, so the line order is the row layout. Moving
        /// the Cost read above CoolDown, for instance, would hand a Hashtable read the float column
        /// and a float read the table column. Returns true without checks.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.SkillName = readLocalString();
            this.SkillAttrAttackType = readInt();
            this.WeaponType = readInt();
            this.SkillType = readInt();
            this.FightBackParam = readIntArray();
            this.BaseSkillID = readInt();
            this.SkillLevel = readInt();
            this.SkillDescription = readLocalString();
            // The ";" argument is the only parameter any read in this method takes.
            this.SkillDetails = readStringArray(";");
            this.SkillDamageDescription = readLocalString();
            this.OpponentDistance = readInt();
            this.CanCancel = readInt();
            this.CanBreakOthers = readInt();
            this.CanControl = readInt();
            this.HitDistance = readFloat();
            this.PreparingAttackBuff = readHashtable();
            this.AttackingBuff = readHashtable();
            this.FinishingAttackBuff = readHashtable();
            this.CoolDown = readFloat();
            this.Cost = readHashtable();
            this.Icon = readLocalString();
            this.SkillFactor = readInt();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Example_SkillGroupTemplate();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
