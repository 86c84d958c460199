/*
 * Holds one int/string pair from the "RandomName_Family" data file, read in that order by
 * readImpl. createBean and GetFilename let a LocalBean holder make a new instance and learn the
 * file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class RandomName_Family : LocalBean
    {
        
        public static readonly string data_file = "RandomName_Family";
        
        public RandomName_Family()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public string Value
        {
            get;
            private set;
        }
        
        /// <summary>
        /// One readInt, then one readLocalString. Returns true with no checks.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.Value = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new RandomName_Family();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
