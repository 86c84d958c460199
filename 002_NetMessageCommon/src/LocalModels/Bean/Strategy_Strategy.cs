/*
 * Holds one row of the "Strategy_Strategy" data file: an int key, two strings, an int cost and two
 * more strings. readImpl reads them in that fixed order. createBean and GetFilename let a
 * LocalBean holder make another instance and learn the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class Strategy_Strategy : LocalBean
    {
        
        public static readonly string data_file = "Strategy_Strategy";
        
        public Strategy_Strategy()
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
        
        /// <summary>
        /// The only int besides Id. Its read sits between the Description and EffectNameTextureRes
        /// string reads.
        /// </summary>
        public int StrategyCost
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
        /// Each call takes the next value, so moving the StrategyCost line would hand an int read a
        /// string column. Returns true with no checks.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.Name = readLocalString();
            this.Description = readLocalString();
            this.StrategyCost = readInt();
            this.EffectNameTextureRes = readLocalString();
            this.StartSound = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Strategy_Strategy();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
