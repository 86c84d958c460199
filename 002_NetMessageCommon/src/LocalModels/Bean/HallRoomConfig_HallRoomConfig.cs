/*
 * Holds one row of the "HallRoomConfig_HallRoomConfig" data file: an int key, three strings, two
 * ints and a comment string. readImpl reads them in that fixed order through the inherited reader
 * calls. createBean and GetFilename let a LocalBean holder make a new instance and learn the file
 * name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class HallRoomConfig_HallRoomConfig : LocalBean
    {
        
        public static readonly string data_file = "HallRoomConfig_HallRoomConfig";
        
        public HallRoomConfig_HallRoomConfig()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public string ShowPicture
        {
            get;
            private set;
        }
        
        /// <summary>
        /// A separate string from ShowPicture. Each is read in turn, ShowPicture first.
        /// </summary>
        public string ShowPictureDisable
        {
            get;
            private set;
        }
        
        public string Title
        {
            get;
            private set;
        }
        
        public int TitleType
        {
            get;
            private set;
        }
        
        public int CompetitionType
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
        /// The reads are positional: the string reads and the two readInt calls must stay in this
        /// sequence to keep each value on its property. Returns true.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.ShowPicture = readLocalString();
            this.ShowPictureDisable = readLocalString();
            this.Title = readLocalString();
            this.TitleType = readInt();
            this.CompetitionType = readInt();
            this.Comment = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new HallRoomConfig_HallRoomConfig();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
