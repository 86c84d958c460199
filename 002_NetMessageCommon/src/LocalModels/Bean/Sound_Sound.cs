/*
 * Holds one row of the "Sound_Sound" data file: an int key, a path string and three ints, read in
 * that order by readImpl. createBean and GetFilename let code with a LocalBean reference obtain a
 * new instance and the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class Sound_Sound : LocalBean
    {
        
        public static readonly string data_file = "Sound_Sound";
        
        public Sound_Sound()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public string SoundPath
        {
            get;
            private set;
        }
        
        public int Group
        {
            get;
            private set;
        }
        
        public int AudioEffectType
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Stored as read. No weighted choice happens in this class.
        /// </summary>
        public int RandomWeight
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Positional reads: Group, AudioEffectType and RandomWeight are three readInt calls whose
        /// order alone decides their values. Returns true.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.SoundPath = readLocalString();
            this.Group = readInt();
            this.AudioEffectType = readInt();
            this.RandomWeight = readInt();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Sound_Sound();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
