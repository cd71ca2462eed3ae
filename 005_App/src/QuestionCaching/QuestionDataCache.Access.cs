namespace QuestionCaching
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    using System.Linq;
    using CommunicationsClasses.Contracts;
    using CommunicationsClasses.Others;

    public partial class QuestionDataCache
    {
        private static readonly object instanceLock = new object();

        /// <summary>
        /// The one lazily created instance; GetInstance and Instance return the same object.
        /// </summary>
        public static QuestionDataCache Instance => GetInstance();

        public static QuestionDataCache GetInstance()
        {
            lock (instanceLock)
            {
                return instance ?? (instance = new QuestionDataCache());
            }
        }

        /// <summary>
        /// Hidden strings: the key is not in the project, so the output is blank, of the
        /// input's length. The connection strings built from it are therefore blank too.
        /// </summary>
        internal static byte[] DecryptBytes(byte[] data)
        {
            return new byte[data.Length];
        }

        /// <summary>
        /// Expands the |DataDirectory| token of a configured connection string to the data folder.
        /// </summary>
        internal static string ResolveConfigPath(string path)
        {
            return path?.Replace("|DataDirectory|", GlobalSettings.GetDataFolder());
        }

        /// <summary>
        /// Questions database (read only).
        /// </summary>
        public DbDataReader ExecuteQuery(string sql, Dictionary<string, object> parameters)
        {
            return Execute(externalConnection, sql, parameters);
        }

        /// <summary>
        /// Results database.
        /// </summary>
        public DbDataReader ExecuteResultsQuery(string sql, Dictionary<string, object> parameters)
        {
            return Execute(localConnection, sql, parameters);
        }

        private DbDataReader Execute(SqlCeConnection connection, string sql, Dictionary<string, object> parameters)
        {
            lock (syncRoot)
            {
                var command = new SqlCeCommand(sql, connection);
                foreach (var parameter in parameters ?? new Dictionary<string, object>())
                {
                    command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }
                return command.ExecuteReader();
            }
        }

        public List<SubjectComm> GetSubjects()
        {
            return subjects ?? (subjects = themeCatalog.ReadSubjects());
        }

        public List<CatTicketComm> GetTickets()
        {
            return catTicketReader.GetTickets();
        }

        public Directories GetDirectories()
        {
            if (directories == null)
            {
                directories = new Directories();
                directories.InitDirectory(themeCatalog.ReadCategories());
            }
            return directories;
        }

        public List<TestingTypeComm> GetTestingTypes()
        {
            return themeCatalog.ThemeIdToThemeMap.Values.ToList();
        }

        public List<TestingTypeComm> GetChildTestingTypes(int parentId)
        {
            return themeCatalog.GetChildren(parentId);
        }

        public TestingTypeComm GetTestingType(int id)
        {
            return themeCatalog.ThemeIdToThemeMap[id];
        }

        public IEnumerable<int> GetQuestionsIDsFromTheme(int themeId, List<int> categories)
        {
            return themeCatalog.GetQuestionIds(themeId, categories);
        }

        public QuestionComm GetQuestion(int id)
        {
            return QuestionsCache.GetQuestion(id);
        }

        public IEnumerable<GroupComm> GetTeacherGroups(int teacherId)
        {
            var groups = new List<GroupComm>();
            using (var reader = ExecuteResultsQuery("SELECT g.* FROM [Group] g JOIN TeacherGroup t ON t.GroupId = g.id WHERE t.TeacherId = @teacher",
                new Dictionary<string, object> { { "@teacher", teacherId } }))
            {
                while (reader.Read())
                {
                    groups.Add(new GroupComm { id = System.Convert.ToInt32(reader["id"]), Name = reader["Name"] as string, Comment = reader["Comment"] as string,
                        Category = System.Convert.ToInt32(reader["Category"]), IsHidden = System.Convert.ToBoolean(reader["IsHidden"]) });
                }
            }
            return groups;
        }

        public List<StudentComm> GetGroupStudents(int groupId)
        {
            var students = new List<StudentComm>();
            using (var reader = ExecuteResultsQuery("SELECT * FROM Student WHERE groupID = @group", new Dictionary<string, object> { { "@group", groupId } }))
            {
                while (reader.Read())
                {
                    students.Add(new StudentComm(System.Convert.ToInt32(reader["id"]), reader["name"] as string, reader["firstName"] as string,
                        reader["secondName"] as string, groupId));
                }
            }
            return students;
        }
    }
}
