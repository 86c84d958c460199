/*
 * Holds one guide step from the "Guide_Guide" data file: twenty-three values of int, float,
 * string, int array and string array types. readImpl reads them in one fixed order through the
 * inherited reader calls, and private setters keep them otherwise unchanged. createBean and
 * GetFilename let code holding a LocalBean create another instance and learn the file name. Links
 * such as NextGuideId and GameConfigId are kept as plain ints and not followed here.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class Guide_Guide : LocalBean
    {
        
        public static readonly string data_file = "Guide_Guide";
        
        public Guide_Guide()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public int GameConfigId
        {
            get;
            private set;
        }
        
        public string Description
        {
            get;
            private set;
        }
        
        public int GuideType
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Stored as a raw int. This class does not follow it or check that a matching guide
        /// exists.
        /// </summary>
        public int NextGuideId
        {
            get;
            private set;
        }
        
        public string TalkContext
        {
            get;
            private set;
        }
        
        public string DialogContentTitle
        {
            get;
            private set;
        }
        
        public string DialogContentDetail
        {
            get;
            private set;
        }
        
        /// <summary>
        /// TalkShowNextButtonDelayTime, TalkPanelOffsetX and TalkPanelOffsetY are three consecutive
        /// readFloat calls.
        /// </summary>
        public float TalkShowNextButtonDelayTime
        {
            get;
            private set;
        }
        
        public float TalkPanelOffsetX
        {
            get;
            private set;
        }
        
        public float TalkPanelOffsetY
        {
            get;
            private set;
        }
        
        public string TalkSubPanelPrefab
        {
            get;
            private set;
        }
        
        public float MaskAlpha
        {
            get;
            private set;
        }
        
        public int MaskActionCardId
        {
            get;
            private set;
        }
        
        public string MaskUIPanelName
        {
            get;
            private set;
        }
        
        public string MaskUINodeName
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Filled by readIntArray with no argument. Its length is independent of the string arrays
        /// read after it.
        /// </summary>
        public int[] HintActionCardIds
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Each of the five Hint string arrays is read separately with ";" passed to
        /// readStringArray. Nothing here pairs them by index or compares their lengths.
        /// </summary>
        public string[] HintActionCardPrefabs
        {
            get;
            private set;
        }
        
        public string[] HintUINodeNames
        {
            get;
            private set;
        }
        
        public string[] HintUINodePrefabs
        {
            get;
            private set;
        }
        
        public string[] HintGameObjectInSceneNames
        {
            get;
            private set;
        }
        
        public string[] HintGameObjectInScenePrefabs
        {
            get;
            private set;
        }
        
        public string TalkSound
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Each reader call takes the next value, so line order equals row layout. For example,
        /// dropping the MaskAlpha read would give its float column to MaskActionCardId's readInt
        /// and shift every later property. Returns true with no checks.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.GameConfigId = readInt();
            this.Description = readLocalString();
            this.GuideType = readInt();
            this.NextGuideId = readInt();
            this.TalkContext = readLocalString();
            this.DialogContentTitle = readLocalString();
            this.DialogContentDetail = readLocalString();
            this.TalkShowNextButtonDelayTime = readFloat();
            this.TalkPanelOffsetX = readFloat();
            this.TalkPanelOffsetY = readFloat();
            this.TalkSubPanelPrefab = readLocalString();
            this.MaskAlpha = readFloat();
            this.MaskActionCardId = readInt();
            this.MaskUIPanelName = readLocalString();
            this.MaskUINodeName = readLocalString();
            // The hint block ends the row: one int array, then five string arrays, then TalkSound
            // as a single string.
            this.HintActionCardIds = readIntArray();
            this.HintActionCardPrefabs = readStringArray(";");
            this.HintUINodeNames = readStringArray(";");
            this.HintUINodePrefabs = readStringArray(";");
            this.HintGameObjectInSceneNames = readStringArray(";");
            this.HintGameObjectInScenePrefabs = readStringArray(";");
            this.TalkSound = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Guide_Guide();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
