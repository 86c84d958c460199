/*
 * Holds one sale package row from the "Shop_SalePackage" data file: an int key, a description, two
 * ints, two int arrays and four strings. readImpl reads them in fixed order through the inherited
 * reader calls. createBean and GetFilename let code holding a LocalBean create another instance
 * and learn the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class Shop_SalePackage : LocalBean
    {
        
        public static readonly string data_file = "Shop_SalePackage";
        
        public Shop_SalePackage()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public string Desc
        {
            get;
            private set;
        }
        
        public int PayType
        {
            get;
            private set;
        }
        
        public int Price
        {
            get;
            private set;
        }
        
        /// <summary>
        /// ItemId and ItemCount are two separate readIntArray results. readImpl neither pairs them
        /// nor compares their lengths, so any index-by-index matching is left to callers.
        /// </summary>
        public int[] ItemId
        {
            get;
            private set;
        }
        
        public int[] ItemCount
        {
            get;
            private set;
        }
        
        public string IconId
        {
            get;
            private set;
        }
        
        public string TipsImage
        {
            get;
            private set;
        }
        
        public string ItemShowText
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
        /// Positional reads: ItemId must stay before ItemCount, or the two arrays swap silently.
        /// Returns true without checks.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.Desc = readLocalString();
            this.PayType = readInt();
            this.Price = readInt();
            this.ItemId = readIntArray();
            this.ItemCount = readIntArray();
            this.IconId = readLocalString();
            this.TipsImage = readLocalString();
            this.ItemShowText = readLocalString();
            this.Comment = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Shop_SalePackage();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
