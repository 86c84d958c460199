/*
 * Holds one row of the "Shop_Promotion" data file: an int key, a description, a float discount and
 * an icon id string. readImpl reads them in fixed order, and createBean and GetFilename give a
 * LocalBean holder a new instance and the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class Shop_Promotion : LocalBean
    {
        
        public static readonly string data_file = "Shop_Promotion";
        
        public Shop_Promotion()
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
        
        /// <summary>
        /// Stored exactly as read with readFloat. No range is enforced here.
        /// </summary>
        public float Discount
        {
            get;
            private set;
        }
        
        public string IconId
        {
            get;
            private set;
        }
        
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.Desc = readLocalString();
            this.Discount = readFloat();
            this.IconId = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Shop_Promotion();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
