using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using CommunicationsClasses.Others;

namespace CommunicationsClasses.Contracts
{
	/// <summary>
	/// на сервере это класс TestingType, по существу описание самостоятельного единичного теста для работы.
	/// Существует несколько видов тестов в зависимости от свойств:
	/// 1) Элементарное назначение объекта на использование конкретным пользователем. UnderlyingObjectType определяет тип объекта, UnderlyingObjectId его Id.
	///    Если UnderlyingObjectType равно Document, то на прикладном уровне осуществляется дополнительное определение которую группу объектов объединяет объект 
	///    Документ.
	/// </summary>
	[DebuggerDisplay("id={id};name={themeName}")]
	[DebuggerStepThrough]
	[NetDataContract]
	public class TestingTypeComm : DBObjectComm
	{
		public LessonTypes LessonType { get; set; } = LessonTypes.Zachet;

		public TestingTypeComm()
		{
			// Collections are created here so a new object never has null lists or dictionaries.
			// QuestionsToRetest and ExternalThemes are not created and stay null.
			UnderlyingObject = new ExternalBaseThemeId();
			Category = new List<int>();
			QuestionCountByCategory = new Dictionary<int, int>();
			QuestionGroupsCountByCategory = new Dictionary<int, int>();
		}

		public ExternalBaseThemeId UnderlyingObject { get; set; }
		public int SortOrder { get; set; }
		public string themeName { get; set; }
        /// <summary>
        /// Indent is added only from level 2 up, and theme rows get a wider indent than other
        /// sources.
        /// </summary>
        public string ThemeNameWithIndent => (Level > 1 ? UnderlyingObject.Source==ThemeTables.Theme?  "      " : "    " : "") + themeName;
        public string ThemeNameForTestsMenu => "   " + themeName + "    ";
		public string themeTag { get; set; }
		public string shortName { get; set; }
		public bool isTheme { get; set; }
		public bool isChapter { get; set; }
		public bool forStudent { get; set; }
		public bool containOnlyChapters { get; set; }
		public bool containOnlyThemes { get; set; }
		public bool isComplex { get; set; }
		public bool isExam { get; set; }
		public int ticketsCount { get; set; }
        public int maxErrorCount { get; set; }
        public int maxErrorPerTicketCount { get; set; }
        public int questionsPerTicketCount { get; set; }
        public int testDuration { get; set; }
        public bool asOneTicket { get; set; }
        public bool continueOnError { get; set; }
		public int Level { get; set; }
		public int parentID { get; set; }
		public List<ExternalThemeComm> ExternalThemes { get; set; }
		/// <summary>
		/// Используется при сессиях для определения номера первого билета, с которого должен идти этот тест.
		/// Например, для сессии 10-14-х-666 для теста, в который включены все билеты, StartFromTicket равно 666.
		/// </summary>
		public int StartFromTicket { get; set; }

        public Dictionary<int, int> QuestionGroupsCountByCategory { get; set; }
        public Dictionary<int, int> QuestionCountByCategory { get; set; }
        public List<int> QuestionsToRetest { get; set; }
        /// <summary>
        /// Ceiling of groups per ticket for the category: 25 groups with 10 questions per ticket
        /// give 2 + 1 = 3 tickets. Throws KeyNotFoundException when the category has no entry, and
        /// DivideByZeroException when questionsPerTicketCount is 0.
        /// </summary>
        public int GetMaxTicketNumber(int category) => QuestionGroupsCountByCategory[category] / questionsPerTicketCount + (QuestionGroupsCountByCategory[category] % questionsPerTicketCount > 0 ? 1 : 0);
		public bool IsTraining { get; set; }
        public bool NotShowStartNewTicket { get; set; }
	    public bool IgnoreQuestionGroups { get; set; }

		/// <summary>
		/// если тест является категорией, то он имеет определенный номер для обработчика этой категории, либо -1 если категория не поддерживается сервером
		/// </summary>
		public List<int> Category { get; set; }
        /// <summary>
        /// ТОЧНАЯ ВЕРСИЯ ТЕСТА С БИЛЕТОМ, ЕСЛИ НЕ NULL
        /// </summary>
        public CatTicketComm Ticket { get; set; }

		public override string ToString()
		{
			return themeName;
		}

		public TestingTypeComm Clone()
		{
			// Shallow copy: Category, the two dictionaries, QuestionsToRetest, ExternalThemes,
			// UnderlyingObject and Ticket stay shared with the source, so changing them through
			// the clone also changes the original.
			return MemberwiseClone() as TestingTypeComm;
		}


        /// <summary>
        /// СРЕЗЫ
        /// </summary>
        public bool IsSrez => themeName.Contains("[srez]");

        /// <summary>
        /// Домашний экзамен
        /// </summary>
        public bool IsHomeExam => id == 410;

        /// <summary>
        /// ЭКЗАМЕНЫ
        /// </summary>
        public bool IsExam => id == 9 || id == 3009 || id == 3109 || id == 3209 || id == 3049 || id == 3129 || (id > 5910 && id < 5928);
        /// <summary>
        /// ПЕРЕСДАЧА ЭКЗАМЕНА
        /// </summary>            
        public bool IsRepeatExam => id == 10 || id == 3010 || id == 3110 || id == 3210 || id == 3050 || (id > 5950 && id < 5968);

        /// <summary>
        /// A mutable static field, so changing it affects every retest created after the change.
        /// </summary>
        public static int RetestID = 13;
        /// <summary>
        /// ИДЕНТИФИКАТОР ТЕСТА НА ПЕРЕСДАЧУ
        /// </summary>
        public static readonly string RetestStr = "[retest]";
        /// <summary>
        /// СОЗДАНИЕ ТЕСТА НА ПЕРЕСДАЧУ. УЧЕТ КОЛИЧЕСТВА ВОПРОСОВ В БИЛЕТЕ
        /// </summary>
        public static TestingTypeComm CreateRetestForServer(List<int> questions) => new TestingTypeComm
        {
            id = RetestID,
            maxErrorCount = Int32.MaxValue,
            maxErrorPerTicketCount = Int32.MaxValue,
            questionsPerTicketCount = 10,
            testDuration = 0,
            themeName = "[retest]",
            QuestionsToRetest = questions,
            ticketsCount = (questions.Count / 10) + (questions.Count % 10 > 0 ? 1 : 0),
            IsTraining = true
        };
	}

    /// <summary>
    /// Дополнительные данные для пользователя, которые хранятся на сервере локально, а не в БД, так как они несущественны
    /// </summary>
    public class UserLayout
    {
        public UserLayout()
        {
            // Default number of quiz tickets when nothing else is stored.
            QuizTicketCount = 3;
        }
        public int QuizTicketCount { get; set; }
    }
	[NetDataContract]
	public class TeacherSessionInfo
	{
		public Int32 UpdateCount { get; set; }
		public TeacherSessionInfo()
		{
			// Groups is keyed by GroupComm, whose equality and hash are by id, so groups with the
			// same id share one entry.
			Groups = new Dictionary<GroupComm, List<StudentComm>>();
			CurrentStudents = new List<StudentTestId>();
			GroupsTestingStatus = new List<GroupSessionInfo>();
			ConnectedPc = new Dictionary<PcNameComm, ClientNetworkStatus>();
			OccupiedPc = new List<PcNameComm>();
		}

		public TeacherComm Teacher { get; set; }

		public Dictionary<GroupComm, List<StudentComm>> Groups { get; set; }

		public List<StudentTestId> CurrentStudents { get; set; }

		public List<GroupSessionInfo> GroupsTestingStatus { get; set; }

		public Dictionary<PcNameComm, ClientNetworkStatus> ConnectedPc { get; set; }


		public List<PcNameComm> OccupiedPc { get; set; }

	}

	[Serializable]
	public class LessonComm : DBObjectComm
	{

		public LessonResultComm[] LessonResults { get; set; }

		public int LessonType { get; set; }

		public string Name { get; set; }

		public DateTime Date { get; set; }

		public TestingTypeComm Theme { get; set; }

		public LessonComm()
		{
			// An empty array, so Clone can copy LessonResults without a null check unless null is
			// assigned later.
			LessonResults = new LessonResultComm[0];
		}

		public LessonComm Clone()
		{
			return new LessonComm
			{
				id = id, Date = Date, LessonResults = (LessonResults.Clone()) as LessonResultComm[], LessonType = LessonType, Name = Name, Theme = Theme
			};
		}
	}

	[Serializable]
	public class LessonResultComm : DBObjectComm
	{

		public DateTime Date { get; set; }

		public TimeSpan SpentTime { get; set; }

		public MarkComm Mark { get; set; }

		public int LessonID { get; set; }


	}

	[NetDataContract]
	public class MarkComm : DBObjectComm
	{


		public int Value { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Zero and negative marks count as not positive.
		/// </summary>
		public bool IsPositive
		{
			get
			{
				return Value > 0;
			}
		}
	}

	/// <summary>
	/// Описание вопроса, на который был дан ответ. Включая сам вопрос и какой был выбран ответ и какой ответ правильный
	/// </summary>
	[Serializable]
	public class AnsweredQuestionDescriptionComm
	{
		private QuestionComm _question;
		private AnswerComm _clientAnswer;
		private AnswerComm _correctAnswer;

		/// <summary>
		/// вопрос
		/// </summary>
		public QuestionComm question
		{
			get
			{
				return _question;
			}
			set
			{
				_question = value;
			}
		}

		/// <summary>
		/// выбранный ответ
		/// </summary>
		public AnswerComm clientAnswer
		{
			get
			{
				return _clientAnswer;
			}
			set
			{
				_clientAnswer = value;
			}
		}

		/// <summary>
		/// верный ответ
		/// </summary>
		public AnswerComm correctAnswer
		{
			get
			{
				return _correctAnswer;
			}
			set
			{
				_correctAnswer = value;
			}
		}
	}
	/// <summary>
	/// Ответ на вопрос
	/// </summary>
	[DebuggerStepThrough]
	[Serializable]
	public class AnswerComm : DBObjectComm
	{

		/// <summary>
		/// id владельца объекта вопроса
		/// </summary>
		public int QuestionId { get; set; }

		/// <summary>
		/// Текст вопроса
		/// </summary>
		public string Text { get; set; }


		/// <summary>
		/// Истинный(true)/ложный(false) ответ
		/// </summary>
		public bool IsTrue { get; set; }

		public int SortOrder { get; set; }


		public override string ToString()
		{
			return Text;
		}
	}

    public class AnswerComparer : IComparer<AnswerComm>
    {
        public int Compare(AnswerComm x, AnswerComm y)
        {
            // A null x or y throws NullReferenceException here, because SortOrder is read without
            // a check.
            if(x.SortOrder==y.SortOrder)
            {
                // Answers with equal SortOrder are ordered by their object hash codes: an arbitrary
                // order that each comparison of the same two answers gives again.
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(x).CompareTo(System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(y));
            }
            else if(x.SortOrder>y.SortOrder)
            {
                return 1;
            }
            return -1;
        }
    }

	/// <summary>
	/// Класс, представляющий описание пользователя - его имя, категорию, скриншот и т.д. 
	/// Описание берется из глобальной таблицы dbo.client_descriptions и таблицы категории пользователей category_users
	/// </summary>
	[DebuggerStepThrough]
	[Serializable]
	public class PcNameComm : IComparable<PcNameComm>, IComparable
	{

		/// <summary>
		/// //имя компьютера
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Мак адрес компьютера
		/// </summary>
		public string Mac { get; set; }
		/// <summary>
		/// Корпус, в котором находится этот компьютер
		/// </summary>
		public string Room { get; set; }

		public int CompareTo(PcNameComm other)
		{
			// Orders by Name only, while Equals also compares Mac and Room, so two machines with
			// the same name sort as equal but are not equal. A null Name or null other throws
			// here.
			return Name.CompareTo(other.Name);
		}

		public List<int> SupportedCategories { get; set; }
	

		public override string ToString()
		{
			return Name;
		}

		#region Equals

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// An exact type check, so subclasses are never equal to a PcNameComm.
			if (obj.GetType() != typeof(PcNameComm)) return false;
			return Equals((PcNameComm)obj);
		}

		public bool Equals(PcNameComm other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return Equals(other.Name, Name) && Equals(other.Mac, Mac) && Equals(other.Room, Room);
		}

		/// <summary>
		/// Built from the same three fields as Equals, so equal objects give equal hashes. Changing
		/// Name, Mac or Room while the object is a dictionary key, as in ConnectedPc, loses the
		/// entry.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = (Name != null ? Name.GetHashCode() : 0);
				result = (result * 397) ^ (Mac != null ? Mac.GetHashCode() : 0);
				result = (result * 397) ^ (Room != null ? Room.GetHashCode() : 0);
				return result;
			}
		}
		#endregion

		public int CompareTo(object obj)
		{
			// Throws InvalidCastException when obj is not a PcNameComm.
			return CompareTo((PcNameComm)obj);
		}
	}

	[Serializable]
	[DebuggerStepThrough]
	public class StudentDescriptionComm : StudentComm, IComparable<StudentDescriptionComm>
	{
		LessonComm[] lessons;
		public LessonComm[] Lessons
		{
			get
			{
                return lessons;
			}
			set
			{
				lessons = value;
			}
		}

		public int CompareTo(StudentDescriptionComm other)
		{
			// Order is by the full name text, family name first, as built by ToString.
			return ToString().CompareTo(other.ToString());
        }

        public override string ToString()
        {
            // Null name parts format as empty strings, which leaves extra spaces in the text.
            return string.Format("{0} {1} {2}", firstName, name, secondName);
        }
    }

	/// <summary>
	/// Базовый класс для всех объектов-контрактов (DTO), прозрачной атрибутикой сервера.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("id={id}")]
	public class DBObjectComm : IDBObjectComm
	{

		private int _id = 0;

		/// <summary>
		/// id в таблице - основной  идентификатор
		/// </summary>
		public virtual int id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

        public DBObjectComm() { }

        public DBObjectComm(int id)
		{
			_id = id;
		}

		/// <summary>
		/// все классы-дочерние данного сооьветствующие объектам в БД должны ПЕРЕОПЕРДЕЛИТЬ эти методы
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		[DebuggerStepThrough]
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(obj, null))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// A plain DBObjectComm is not a subclass of itself, so an instance of the base type is
			// only ever equal to itself by reference.
			if (!obj.GetType().IsSubclassOf(typeof(DBObjectComm)))
				return false;
			// Objects of different derived types are never equal, even with the same id.
			if (obj.GetType() != this.GetType())
				return false;
			return (((DBObjectComm)obj).id == _id);
		}

		/// <summary>
		/// сравнение по ID
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		[DebuggerStepThrough]
		public bool Equals(DBObjectComm obj)
		{
			if (ReferenceEquals(obj, null))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Unlike Equals(object), this overload ignores the runtime type, so two different
			// types with the same id compare equal here.
			return obj._id == _id;
		}

		public override int GetHashCode()
		{
			// The hash is the id alone, so changing id while the object is a dictionary key or in
			// a set makes it unreachable there.
			return _id;
		}
	}

	/// <summary>
	/// Это класс описывает объект, который нужен для формирования прогресса набора вопросов для конкретного тестирования
	/// </summary>
	[Serializable]
	public class GroupTestDescriptionComm : TestDescriptionComm
	{
		private List<StudentTestId> _students;

		/// <summary>
		/// перечень учеников
		/// </summary>
		public List<StudentTestId> students
		{
			get
			{
				return _students;
			}
			set
			{
				_students = value;
			}
		}

		private TeacherComm _teacher;

		/// <summary>
		/// Объект-учитель, который руководит тестированием
		/// </summary>
		public TeacherComm teacher
		{
			get
			{
				return _teacher;
			}
			set
			{
				_teacher = value;
			}
		}

		private PcNameComm _teacherComp;

		/// <summary>
		/// объект-компьютер учителя, с которого было начато это тестирование
		/// </summary>
		public PcNameComm teacherComp
		{
			get
			{
				return _teacherComp;
			}
			set
			{
				_teacherComp = value;
			}
		}

		private GroupComm _group;

		/// <summary>
		/// Класс, окоторый описывает группу
		/// </summary>
		public GroupComm group
		{
			get
			{
				return _group;
			}
			set
			{
				_group = value;
			}
		}

        public GroupTestDescriptionComm()
		{
			// Starts with an empty list, so the students list is not null on a new object.
			_students = new List<StudentTestId>();
		}
	}

	/// <summary>
	/// Вопрос (объект)
	/// </summary>
	[Serializable]
	[DebuggerStepThrough]
	public class QuestionComm : DBObjectComm
	{

		/// <summary>
		/// тема/вопрос теста
		/// </summary>
		public string text { get; set; }


		/// <summary>
		/// ссылка на изображение, если это не просто ответ, а ответ с картинкой
		/// </summary>
		public string fileName { get; set; }

		List<AnswerComm> _answers = new List<AnswerComm>();
		/// <summary>
		/// массив возможных ответов
		/// </summary>
		public List<AnswerComm> answers
		{
			get
			{
				return _answers;
			}
		}


		/// <summary>
		/// сг уппа секционного вопроса
		/// </summary>
		public int groupId { get; set; }

		List<PddItem> _pddItems = new List<PddItem>();

		/// <summary>
		/// в случае, если вопрос из ПДД, то это ссылки на пункты из ПДД, к которым этот вопрос относится.
		/// </summary>
		public List<PddItem> PddItems
		{
			get
			{
				return _pddItems;
			}
		}

		/// <summary>
		/// Произвольный комментарий, если нужен. Для контрольных вопросов не используется.
		/// </summary>
		public string Comment { get; set; }

		/// <summary>
		/// Категория транспортного средства для билетов 1-го и других билетов 
		/// </summary>
		public int Category { get; set; }
	}

	/// <summary>
	/// Описание учащегося
	/// </summary>
	[Serializable]
	[DebuggerStepThrough]
	[KnownType(typeof(StudentDescriptionComm))]
	[DebuggerDisplay("{firstName} {name} {secondName}")]
	public class StudentComm : DBObjectComm, IComparable<StudentComm>
	{

		public string name;
		public string firstName;
		public string secondName;

		/// <summary>
		/// ID группы учащегося
		/// </summary>
		public int groupID;

        public StudentComm()
        {
        }

        /// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="firstName"></param>
		/// <param name="secondName"></param>
		/// <param name="groupID"></param>
		public StudentComm(int id, string name, string firstName, string secondName, int groupID) : base(id)
		{
			this.name = name;
			this.firstName = firstName;
			this.secondName = secondName;
			this.groupID = groupID;
		}

        /// <summary>
		/// Сравнение двух имен в алфавитном порядке
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(StudentComm other)
		{
			// Compares the formatted full name text, so students with the same full name sort as
			// equal whatever their id.
			return ToString().CompareTo(other.ToString());
		}

		public override string ToString()
		{
			return string.Format("{0} {1} {2}", firstName, name, secondName);
		}
	}

	/// <summary>
	/// Описание преподавателя
	/// </summary>
	[Serializable]
	[DebuggerStepThrough]
	public class TeacherComm : DBObjectComm
	{

		public string name { get; set; }
		public string firstName { get; set; }
		public string secondName { get; set; }
		public string picturePath { get; set; }
		public string userName { get; set; }

		/// <summary>
		/// Определяет является ли учитель главным администратором (для БД). Если да, то у него появляется вкладки действий по редактированию групп, учителей, учащихся и их переносу 
		/// по объектам навигации
		/// </summary>
		public bool isAdmin
		{
			get
			{
				// Only the teacher whose id is 1 counts as administrator.
				return id == 1;
			}
		}

		public TeacherComm()
		{
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="firstName"></param>
		/// <param name="secondName"></param>
		/// <param name="picturePath"></param>
		/// <param name="userName"></param>
		public TeacherComm(int id, string name, string firstName, string secondName, string picturePath, string userName) : base(id)
		{
			this.name = name;
			this.firstName = firstName;
			this.secondName = secondName;
			this.picturePath = picturePath;
			this.userName = userName;
		}

		public override string ToString()
		{
			// Trim removes edge spaces left by missing name parts, but not the double space left
			// by a missing middle part.
			return string.Format("{0} {1} {2}", firstName, name, secondName).Trim();
		}
	}

	/// <summary>
	/// Этот класс использруется для описания запросов клиентов к страницам вопросов, то есть для идентификакции конкретного экземпляра теста на конкретного ученика, работающего за 
	/// конкретным компьютером. т.е. это от 3-х до 9-ти ДВУХРАЗРЯДНЫХ СМЕШАННЫХ ЦИФР. Зачем это нужно, если мак адрес компьютера указывается отдельно ? Потому что ученика используемого 
	/// компьютера может и не быть - это связано со спецификой локального программного обеспечения, для пользователя невидно, а для самого прикладного ПО проверка на ученика является лишней
	/// </summary>
	[Serializable]
	[KnownType(typeof(GroupTestDescriptionComm))]
	[KnownType(typeof(StudentTestId))]
	public class TestDescriptionComm
	{

		/// <summary>
		/// тестирование. Например для обычного тестирования здесь максимальный ID = 8 - это ID таблиц из которых формируется конечный тест. 
		/// Так как тесты формируются иерархически, в конечном итоге может получиться и 2 цифры. Но!!! цифры обязательно имеют разрядность 2 !!!
		/// Поэтому если число меньше 10 то на первом месте идет цифра 0.
		/// </summary>
		public int testID { get; set; }


		public TestDescriptionComm()
		{
		}

		/// <summary>
		/// Конструктор с указанием цифр тестирования
		/// </summary>
		/// <param name="testID"></param>
		public TestDescriptionComm(int testID)
		{
			this.testID = testID;

		}

		/// <summary>
		/// сравнение только по testID;
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals(TestDescriptionComm other)
		{
			if (ReferenceEquals(null, other))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			return (other.testID == testID);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Exact type check, so a GroupTestDescriptionComm or StudentTestId never equals a
			// TestDescriptionComm through this overload, even with the same testID. The typed
			// Equals overload above compares testID only and does not check the type.
			if (obj.GetType() != typeof(TestDescriptionComm))
				return false;
			return Equals((TestDescriptionComm)obj);
		}

		public override int GetHashCode()
		{
			// The hash is testID alone, matching Equals.
			return testID;
		}
	}

	/// <summary>
	/// Этот класс описывает сущность группы
	/// </summary>
	[Serializable]
	[DebuggerStepThrough]
	public class GroupComm : DBObjectComm
	{

		/// <summary>
		/// название группы
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// комментарий
		/// </summary>
		public string Comment { get; set; }

		/// <summary>
		/// категория, которую изучает группа.
		/// </summary>
		public int Category { get; set; }

		/// <summary>
		/// Скрыта ли группа. Группы, помеченные для скрытия, удалению не подлежат, но не отображаются в интерфейсе.
		/// </summary>
		public bool IsHidden { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// чтобы клиент мог использовать информацию об источнике создания пользователя 
	/// </summary>
	[NetDataContract]
	public class ClientNetworkStatus
	{
		/// <summary>
		/// имя компа
		/// </summary>
		public PcNameComm PcName
		{
			get;
			set;
		}

		/// <summary>
		/// сетевое состояние 
		/// </summary>
		public NetworkTestStates NetworkState
		{
			get;
			set;
		}

		/// <summary>
		/// время последней связи и обновления информации о состоянии сетевого состояния клиента пользователя
		/// </summary>
		public DateTime LastContactTime
		{
			get;
			set;
		}

		/// <summary>
		/// клиент требует выключить компьютер
		/// </summary>
		public bool NeedShutDown
		{
			get;
			set;
		}

		#region Equals

		public bool Equals(ClientNetworkStatus other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			// LastContactTime is left out on purpose by the shown code, so status updates that
			// only refresh the contact time still compare equal.
			return Equals(other.PcName, PcName) && Equals(other.NetworkState, NetworkState) && other.NeedShutDown.Equals(NeedShutDown);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof(ClientNetworkStatus)) return false;
			return Equals((ClientNetworkStatus)obj);
		}

		/// <summary>
		/// Uses the same fields as Equals, with LastContactTime excluded.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = (PcName != null ? PcName.GetHashCode() : 0);
				result = (result * 397) ^ NetworkState.GetHashCode();
				result = (result * 397) ^ NeedShutDown.GetHashCode();
				return result;
			}
		}
		#endregion
	}
}
