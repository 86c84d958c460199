/*
 * Holds one row of the "Grade_Grade" data file: five integers, then a string title. readImpl reads
 * them in that fixed order through the inherited reader calls. createBean and GetFilename let a
 * LocalBean holder create another instance and learn the file name.
 */
namespace LocalModels.Bean
{
    using UnityEngine;
    
    
    public class Grade_Grade : LocalBean
    {
        
        public static readonly string data_file = "Grade_Grade";
        
        public Grade_Grade()
        {
        }
        
        public int Id
        {
            get;
            private set;
        }
        
        public int Grade
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Stored exactly as read. Nothing here compares it with ScoreMin values of other grades or
        /// sorts grades by it.
        /// </summary>
        public int ScoreMin
        {
            get;
            private set;
        }
        
        public int Position
        {
            get;
            private set;
        }
        
        public int HeadIconId
        {
            get;
            private set;
        }
        
        public string Title
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Five readInt calls followed by one readLocalString. The positions decide which value
        /// lands in which property, and the method returns true without checks.
        /// </summary>
        protected override bool readImpl()
        {
            this.Id = readInt();
            this.Grade = readInt();
            this.ScoreMin = readInt();
            this.Position = readInt();
            this.HeadIconId = readInt();
            this.Title = readLocalString();
            return true;
        }
        
        public override LocalBean createBean()
        {
            return new Grade_Grade();
        }
        
        public override string GetFilename()
        {
            return data_file;
        }
    }
}
