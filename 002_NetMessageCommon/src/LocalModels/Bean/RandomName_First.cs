/*
 * Holds one int/string pair from the "RandomName_First" data file, read in that order by readImpl.
 * createBean and GetFilename give a LocalBean holder a new instance and the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class RandomName_First : LocalBean
    {
        
        public static readonly string data_file = "RandomName_First";
        
        public RandomName_First()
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
        /// Positional reads of Id then Value. Returns true unconditionally.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.Value = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new RandomName_First();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
