/*
 * Holds one row of the "PassiveSkill_PassiveSkill" data file: an int key followed by four strings,
 * read in fixed order by readImpl. createBean and GetFilename let a LocalBean holder make a new
 * instance and learn the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class PassiveSkill_PassiveSkill : LocalBean
    {
        
        public static readonly string data_file = "PassiveSkill_PassiveSkill";
        
        public PassiveSkill_PassiveSkill()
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
        
        public string Description
        {
            get;
            private set;
        }
        
        public string EffectNameTextureRes
        {
            get;
            private set;
        }
        
        public string StartSound
        {
            get;
            private set;
        }
        
        /// <summary>
        /// All four strings use readLocalString, so their order here alone decides which value
        /// lands in Name, Description, EffectNameTextureRes and StartSound. Returns true.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.Name = readLocalString();
            this.Description = readLocalString();
            this.EffectNameTextureRes = readLocalString();
            this.StartSound = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new PassiveSkill_PassiveSkill();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
