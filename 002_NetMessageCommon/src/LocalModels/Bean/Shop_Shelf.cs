/*
 * Holds one row of the "Shop_Shelf" data file as six integers, read in fixed order by readImpl.
 * createBean and GetFilename let a LocalBean holder get a new instance and the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class Shop_Shelf : LocalBean
    {
        
        public static readonly string data_file = "Shop_Shelf";
        
        public Shop_Shelf()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public int ShelfPosition
        {
            get;
            private set;
        }
        
        /// <summary>
        /// ShopId, PromotionId and SalePackageId are kept as raw ints. This class does not resolve
        /// them against any other record.
        /// </summary>
        public int ShopId
        {
            get;
            private set;
        }
        
        public int PromotionId
        {
            get;
            private set;
        }
        
        public int SalePackageId
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Declared int, not bool, so callers compare its value.
        /// </summary>
        public int Enable
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Six positional readInt calls. Reordering them moves values between properties without
        /// error. Returns true.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.ShelfPosition = readInt();
            this.ShopId = readInt();
            this.PromotionId = readInt();
            this.SalePackageId = readInt();
            this.Enable = readInt();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Shop_Shelf();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
