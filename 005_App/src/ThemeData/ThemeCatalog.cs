/*
 * Reads testing types, subjects and categories from a question database through IDatabaseReader
 * queries. Testing types are loaded lazily under a lock into an id map, with parent links,
 * per-category question counts and external themes attached. The ThemeIdToThemeMap getter and
 * GetChildren trigger that load. GetQuestionIds resolves a type to question ids, recursing into
 * external themes, while ReadSubjects and ReadCategories query the database on every call.
 * ReadCategories also refills the shared list of available category ids.
 */
namespace ThemeData
{
    using System.Collections.Generic;
    using System.Linq;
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

        private readonly SerializableDictionary<int, QuestionComm> loadedQuestions;

        /// <summary>
        /// Filled by Load; an empty map is how Load tells that nothing has been read yet.
        /// </summary>
        private Dictionary<int, TestingTypeComm> themeIdToThemeMap;

        #endregion

        #region Constructors

        public ThemeCatalog(IDatabaseReader qnaStorage)
        {
            questionsAndAnswersStorage = qnaStorage;
            themeIdToThemeMap = new Dictionary<int, TestingTypeComm>();

            loadedQuestions = new SerializableDictionary<int, QuestionComm>();
        }

        #endregion

        #region Properties

        public Dictionary<int, TestingTypeComm> ThemeIdToThemeMap
        {
            // Every read calls Load, which returns at once when the map already has entries.
            get { Load(); return themeIdToThemeMap; }
            private set { themeIdToThemeMap = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Child type id to ParentId, recorded only for TestingType rows whose ParentId is not
        /// NULL; filled by Load together with the map.
        /// </summary>
        private readonly Dictionary<int, int> parentIds = new Dictionary<int, int>();

        /// <summary>
        /// Reads the testing types once, with their categories and external themes.
        /// </summary>
        private void Load()
        {
            lock (syncRoot)
            {
                // The map having entries is the loaded marker. With an empty TestingType table,
                // every later call runs the queries again. If a later query throws after some
                // types were added, subsequent calls still see entries and do not reload.
                if (themeIdToThemeMap.Count > 0)
                {
                    return;
                }
                var loader = new TestingTypes.TestingTypeLoader();
                using (var reader = questionsAndAnswersStorage.ExecuteQuery("SELECT * FROM TestingType ORDER BY SortOrder, id", null))
                {
                    while (reader.Read())
                    {
                        var type = loader.Read(reader);
                        // Assigned by indexer, so a repeated id keeps the last row read.
                        themeIdToThemeMap[type.id] = type;
                        if (!(reader["ParentId"] is System.DBNull))
                        {
                            parentIds[type.id] = System.Convert.ToInt32(reader["ParentId"]);
                        }
                    }
                }
                using (var reader = questionsAndAnswersStorage.ExecuteQuery("SELECT * FROM TestingTypeCategory", null))
                {
                    while (reader.Read())
                    {
                        // Links each category row to a type read above. A TestingTypeId missing
                        // from the map throws KeyNotFoundException.
                        var type = themeIdToThemeMap[System.Convert.ToInt32(reader["TestingTypeId"])];
                        int category = System.Convert.ToInt32(reader["Category"]);
                        type.Category.Add(category);
                        // A repeated type and category pair overwrites the earlier counts.
                        type.QuestionCountByCategory[category] = System.Convert.ToInt32(reader["QuestionCount"]);
                        type.QuestionGroupsCountByCategory[category] = System.Convert.ToInt32(reader["QuestionGroupsCount"]);
                    }
                }
                // Rows are ordered by type and then position, so each type's ExternalThemes list
                // ends up in position order. The list is created at the first row for that type.
                using (var reader = questionsAndAnswersStorage.ExecuteQuery("SELECT * FROM ExternalTheme ORDER BY TestingTypeId, position", null))
                {
                    while (reader.Read())
                    {
                        var type = themeIdToThemeMap[System.Convert.ToInt32(reader["TestingTypeId"])];
                        (type.ExternalThemes ?? (type.ExternalThemes = new List<ExternalThemeComm>())).Add(new ExternalThemeComm(
                            System.Convert.ToInt32(reader["ThemeId"]), System.Convert.ToInt32(reader["position"]), System.Convert.ToInt32(reader["ownedTicket"])));
                    }
                }
            }
        }

        /// <summary>
        /// The testing types whose parent theme (by its underlying id) is the given one.
        /// </summary>
        public List<TestingTypeComm> GetChildren(int parentId)
        {
            Load();
            // Scans every parent link; a parent with no children yields an empty list.
            return parentIds.Where(p => p.Value == parentId).Select(p => themeIdToThemeMap[p.Key]).ToList();
        }

        /// <summary>
        /// Question ids of a testing type in the given categories: a type made of other types
        /// collects theirs, otherwise the rows of its underlying chapter or theme.
        /// </summary>
        public List<int> GetQuestionIds(int themeId, List<int> categories)
        {
            // The getter loads first; an unknown themeId throws KeyNotFoundException.
            var type = ThemeIdToThemeMap[themeId];
            if (type.ExternalThemes != null && type.ExternalThemes.Count > 0)
            {
                // A type with external themes collects their ids recursively and drops duplicates,
                // e.g. externals giving {4, 7} and {7, 9} yield {4, 7, 9}. External themes must
                // not lead back to this type, or the recursion never ends.
                return type.ExternalThemes.SelectMany(t => GetQuestionIds(t.id, categories)).Distinct().ToList();
            }
            var ids = new List<int>();
            // Runs one query per category. Ids are appended by category and then in ascending
            // order, with no de-duplication, so a question listed under two requested categories
            // appears twice.
            foreach (int category in categories)
            {
                using (var reader = questionsAndAnswersStorage.ExecuteQuery(
                    "SELECT QuestionId FROM ThemeQuestion WHERE ThemeId = @theme AND Source = @source AND Category = @category ORDER BY QuestionId",
                    new Dictionary<string, object> { { "@theme", type.UnderlyingObject.Id }, { "@source", type.UnderlyingObject.Source.EnumValue() }, { "@category", category } }))
                {
                    while (reader.Read())
                    {
                        ids.Add(System.Convert.ToInt32(reader[0]));
                    }
                }
            }
            return ids;
        }

        public List<SubjectComm> ReadSubjects()
        {
            // Subjects are keyed by id so the two link queries below can attach to them; a
            // repeated id keeps the last row.
            var subjects = new Dictionary<int, SubjectComm>();
            using (var reader = questionsAndAnswersStorage.ExecuteQuery("SELECT * FROM Subject ORDER BY SortOrder", null))
            {
                while (reader.Read())
                {
                    int id = System.Convert.ToInt32(reader["id"]);
                    subjects[id] = new SubjectComm { id = id, Name = reader["Name"] as string, Tag = reader["Tag"] as string, SortOrder = System.Convert.ToInt32(reader["SortOrder"]) };
                }
            }
            using (var reader = questionsAndAnswersStorage.ExecuteQuery("SELECT SubjectId, ThemeId FROM SubjectTheme ORDER BY SortOrder", null))
            {
                while (reader.Read())
                {
                    // A SubjectId with no Subject row throws on lookup. Theme ids are appended in
                    // SubjectTheme SortOrder.
                    subjects[System.Convert.ToInt32(reader[0])].ThemeIds.Add(System.Convert.ToInt32(reader[1]));
                }
            }
            using (var reader = questionsAndAnswersStorage.ExecuteQuery("SELECT SubjectId, Category FROM SubjectCategory", null))
            {
                while (reader.Read())
                {
                    // Category links are appended as read, with no ordering in the query.
                    subjects[System.Convert.ToInt32(reader[0])].Categories.Add(System.Convert.ToInt32(reader[1]));
                }
            }
            return subjects.Values.ToList();
        }

        /// <summary>
        /// Reads the categories; their ids become the available ones, which the menus offer.
        /// </summary>
        public List<Category> ReadCategories()
        {
            var categories = new List<Category>();
            using (var reader = questionsAndAnswersStorage.ExecuteQuery("SELECT * FROM Category ORDER BY id", null))
            {
                while (reader.Read())
                {
                    categories.Add(new Category { id = System.Convert.ToInt32(reader["id"]), Name = reader["Name"] as string, Description = reader["Description"] as string,
                        ConspectPath = reader["ConspectPath"] as string, PddPath = reader["PddPath"] as string });
                }
            }
            // Cleared and refilled only after the query has read every row, so the shared list
            // matches the last completed read. An empty Category table leaves it empty.
            Category.AvailableCategories.Clear();
            Category.AvailableCategories.AddRange(categories.Select(c => c.id));
            return categories;
        }

        #endregion
    }
}
