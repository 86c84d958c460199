/*
 * Holds one row of the "ProductPrice_ProductPrice" data file: an int key, a product id string and
 * a float price, read in that order by readImpl. createBean and GetFilename let a LocalBean holder
 * create another instance and get the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class ProductPrice_ProductPrice : LocalBean
    {
        
        public static readonly string data_file = "ProductPrice_ProductPrice";
        
        public ProductPrice_ProductPrice()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        /// <summary>
        /// A string, read with readLocalString, and distinct from the integer Id key.
        /// </summary>
        public string ProductId
        {
            get;
            private set;
        }
        
        public float DefaultPrice
        {
            get;
            private set;
        }
        
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.ProductId = readLocalString();
            this.DefaultPrice = readFloat();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new ProductPrice_ProductPrice();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
