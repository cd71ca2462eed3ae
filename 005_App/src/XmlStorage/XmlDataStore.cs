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

        /// <summary>
        /// The store keeps the caller's cache instance rather than building its own.
        /// </summary>
        public XmlDataStore(QuestionDataCache questionDataCache)
        {
            this.questionDataCache = questionDataCache;
        }

        #endregion
    }
}
