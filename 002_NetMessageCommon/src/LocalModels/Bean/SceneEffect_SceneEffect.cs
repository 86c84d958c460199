/*
 * Holds one row of the "SceneEffect_SceneEffect" data file: an int key, a path string, two ints, a
 * float and two more strings. readImpl reads them in that fixed order. createBean and GetFilename
 * let code with a LocalBean reference make a new instance and learn the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class SceneEffect_SceneEffect : LocalBean
    {
        
        public static readonly string data_file = "SceneEffect_SceneEffect";
        
        public SceneEffect_SceneEffect()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public string EffectPath
        {
            get;
            private set;
        }
        
        public int Group
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Stored as read. This class does no weighted selection and does not check for zero or
        /// negative values.
        /// </summary>
        public int RandomWeight
        {
            get;
            private set;
        }
        
        /// <summary>
        /// A float here, read with readFloat, while Item_Item keeps its LifeTime as an int.
        /// </summary>
        public float LifeTime
        {
            get;
            private set;
        }
        
        public string EffectAnchor
        {
            get;
            private set;
        }
        
        public string EffectSound
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Each read takes the next value, so moving a line moves values between properties.
        /// Returns true.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.EffectPath = readLocalString();
            this.Group = readInt();
            this.RandomWeight = readInt();
            this.LifeTime = readFloat();
            this.EffectAnchor = readLocalString();
            this.EffectSound = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new SceneEffect_SceneEffect();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
