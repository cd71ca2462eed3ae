namespace ThemeData
{
    using System.Collections.Generic;
    using System.Data.SqlServerCe;
    using System.Diagnostics.CodeAnalysis;

    using StudentTesting;

    using CommunicationsClasses;
    using CommunicationsClasses.Contracts;
    using CommunicationsClasses.Others;

    using Data;

    using Log = CommunicationsClasses.Others.Log;

    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP1003:SourceMustEndWithNewline", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1636:FileHeaderCopyrightTextMustMatch", Justification = "Reviewed. Suppression is OK here.")]
    internal class ThemeCatalog
    {
        #region Fields

        private readonly object syncRoot = new object();

        private readonly IDatabaseReader questionsAndAnswersStorage;

        /// <summary>
        /// Readonly, so this same cache instance lives as long as the catalog.
        /// </summary>
        private readonly SerializableDictionary<int, QuestionComm> questionsLoadedCashed;

        private Dictionary<int, TestingTypeComm> themeIdToThemeMap;

        #endregion

        #region Constructors

        /// <summary>
        /// The reader is kept as given; the theme map and question cache both start empty.
        /// </summary>
        public ThemeCatalog(IDatabaseReader qnaStorage)
        {
            questionsAndAnswersStorage = qnaStorage;
            themeIdToThemeMap = new Dictionary<int, TestingTypeComm>();

            questionsLoadedCashed = new SerializableDictionary<int, QuestionComm>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers' changes are seen by the catalog;
        /// only the catalog can replace it.
        /// </summary>
        public Dictionary<int, TestingTypeComm> ThemeIdToThemeMap
        {
            get { return themeIdToThemeMap; }
            private set { themeIdToThemeMap = value; }
        }

        #endregion
    }
}
