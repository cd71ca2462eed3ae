/*
 * Loads and saves a student's UserLayout as XML, in a file in the data folder named after the
 * student id. Loading returns a new default UserLayout when no file exists. Saving creates the
 * folder if needed and replaces any earlier file.
 */
namespace XmlStorage
{
    using StudentTesting;

    using CommunicationsClasses.Others;

    using QuestionCaching;

    public class XmlDataStore
    {
        #region Fields

        private QuestionDataCache questionDataCache;

        #endregion

        #region Constructors

        public XmlDataStore(QuestionDataCache questionDataCache)
        {
            this.questionDataCache = questionDataCache;
        }

        #endregion

        #region Methods

        private static string GetLayoutPath(int studentId)
        {
            // Student 12 maps to Layout12.xml in the data folder.
            return System.IO.Path.Combine(GlobalSettings.GetDataFolder(), "Layout" + studentId + ".xml");
        }

        /// <summary>
        /// The student's stored layout, or the default one when none is stored.
        /// </summary>
        public CommunicationsClasses.Contracts.UserLayout LoadLayout(int studentId)
        {
            if (!System.IO.File.Exists(GetLayoutPath(studentId)))
            {
                return new CommunicationsClasses.Contracts.UserLayout();
            }
            using (var stream = System.IO.File.OpenRead(GetLayoutPath(studentId)))
            {
                // A file that exists but does not hold valid UserLayout XML makes Deserialize
                // throw InvalidOperationException.
                return (CommunicationsClasses.Contracts.UserLayout)new System.Xml.Serialization.XmlSerializer(typeof(CommunicationsClasses.Contracts.UserLayout)).Deserialize(stream);
            }
        }

        public void SaveLayout(int studentId, CommunicationsClasses.Contracts.UserLayout layout)
        {
            // Has no effect when the folder already exists.
            System.IO.Directory.CreateDirectory(GlobalSettings.GetDataFolder());
            // File.Create truncates an existing layout file before it is written.
            using (var stream = System.IO.File.Create(GetLayoutPath(studentId)))
            {
                new System.Xml.Serialization.XmlSerializer(typeof(CommunicationsClasses.Contracts.UserLayout)).Serialize(stream, layout);
            }
        }

        #endregion
    }
}
