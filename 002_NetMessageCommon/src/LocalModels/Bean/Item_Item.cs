/*
 * Holds one item definition from the "Item_Item" data file: an int key, a name, three ints, an int
 * array and a comment. readImpl reads them in fixed order through the inherited reader calls.
 * createBean and GetFilename let code with a LocalBean reference obtain a new instance and the
 * file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class Item_Item : LocalBean
    {
        
        public static readonly string data_file = "Item_Item";
        
        public Item_Item()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public string ItemName
        {
            get;
            private set;
        }
        
        public int ItemType
        {
            get;
            private set;
        }
        
        public int LifeTime
        {
            get;
            private set;
        }
        
        public int PileLimit
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Filled by readIntArray with no argument. Its length comes only from the data, and it
        /// stays null until readImpl runs.
        /// </summary>
        public int[] EffectParams
        {
            get;
            private set;
        }
        
        public string Comment
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Each call consumes the next value, so the line order is the row layout. Returns true
        /// without validating anything.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.ItemName = readLocalString();
            this.ItemType = readInt();
            this.LifeTime = readInt();
            this.PileLimit = readInt();
            this.EffectParams = readIntArray();
            this.Comment = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Item_Item();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
