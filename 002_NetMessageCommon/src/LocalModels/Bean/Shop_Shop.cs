/*
 * Holds one shop row from the "Shop_Shop" data file: an int key, three strings, then five ints.
 * readImpl reads them in that fixed order through the inherited reader calls. Private setters keep
 * values unchanged after loading. createBean and GetFilename let a LocalBean holder make a new
 * instance and learn the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class Shop_Shop : LocalBean
    {
        
        public static readonly string data_file = "Shop_Shop";
        
        public Shop_Shop()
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
        /// IconId_UnSelect is read before IconId_Select. Both use readLocalString, so only their
        /// order keeps them apart.
        /// </summary>
        public string IconId_UnSelect
        {
            get;
            private set;
        }
        
        public string IconId_Select
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Declared int, not bool. Callers test its numeric value.
        /// </summary>
        public int Enable
        {
            get;
            private set;
        }
        
        /// <summary>
        /// SystemRefreshPeriod and the three UserRefresh values are stored as read. No refresh
        /// timing or pricing is computed in this class.
        /// </summary>
        public int SystemRefreshPeriod
        {
            get;
            private set;
        }
        
        public int UserRefreshCountPerPeriod
        {
            get;
            private set;
        }
        
        public int UserRefreshCurrencyType
        {
            get;
            private set;
        }
        
        public int UserRefreshPrice
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Each reader call consumes the next value in the row. Returns true without validating any
        /// field.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.Desc = readLocalString();
            this.IconId_UnSelect = readLocalString();
            this.IconId_Select = readLocalString();
            this.Enable = readInt();
            this.SystemRefreshPeriod = readInt();
            this.UserRefreshCountPerPeriod = readInt();
            this.UserRefreshCurrencyType = readInt();
            this.UserRefreshPrice = readInt();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Shop_Shop();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
