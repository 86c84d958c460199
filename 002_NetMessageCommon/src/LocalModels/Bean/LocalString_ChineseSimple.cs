/*
 * Holds one key/value string pair from the "LocalString_ChineseSimple" data file, both read with
 * readLocalString. createBean and GetFilename let a LocalBean holder make a new instance and learn
 * the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class LocalString_ChineseSimple : LocalBean
    {
        
        public static readonly string data_file = "LocalString_ChineseSimple";
        
        public LocalString_ChineseSimple()
        {
        }
        
        /// <summary>
        /// A string key, unlike the int Id of the other beans, so lookups by this record use text
        /// rather than a number.
        /// </summary>
        public string Id
        {
            get;
            private set;
        }
        
        public string Value
        {
            get;
            private set;
        }
        
        protected override bool readImpl()
        {
            this.Id = readLocalString();
            this.Value = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new LocalString_ChineseSimple();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
