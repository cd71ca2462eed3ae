/*
 * Holds a student's lesson history and per-question answer attempts, together with the maps used
 * to turn them into progress percentages. GetProgress asks GetQuestionIds for the questions of a
 * theme and category. It then counts the questions whose latest attempt of one lesson type is
 * passed. StudentTestId adds value equality and a matching hash over the student and the test id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using CommunicationsClasses.Others;

namespace CommunicationsClasses.Contracts
{
    public class StudentHistoryComm
    {
        public int StudentId { get; set; }
        public List<LessonHistory> TestHistory { get; set; }
        public List<TestingTypeComm> TakenTests { get; set; }
        public StudentHistoryComm()
        {
            TestHistory = new List<LessonHistory>();
            TakenTests = new List<TestingTypeComm>();
        }
    }

    public class LessonHistory : DBObjectComm
    {
        public DateTime Date { get; set; }
        public int Mark { get; set; }
        public bool IsPass { get; set; }
        public int LessonTypeId { get; set; }
        public TestingTypeComm Theme { get; set; }
        public List<TicketState> Tickets { get; set; }
        public int SortOrder { get; set; }

        public LessonHistory()
        {
            Tickets = new List<TicketState>();
        }
    }

    public class StudentProgressInfoComm
    {
        /// <summary>
        /// Maps a theme id to chapter ids. GetQuestionIds uses this to expand a theme into its
        /// chapters and treats the id itself as a chapter when the theme is not listed.
        /// </summary>
        public Dictionary<int, List<int>> ThemeToChapterMap { get; set; } = new Dictionary<int, List<int>>();
        public Dictionary<LessonTypes, Dictionary<int, List<int>>> TicketToQuestionsMap { get; set; } = new Dictionary<LessonTypes, Dictionary<int, List<int>>>();

        public StudentProgressInfoComm()
        {          
            QuestionToResultsMap = new Dictionary<int, QuestionAnsweringAttempt>();
            ChapterCategoryQuestionsMap = new SerializableDictionary<int, SerializableDictionary<int, List<int>>>();
        }

        //questionId->date->passed
        public Dictionary<int, QuestionAnsweringAttempt> QuestionToResultsMap { get; set; }
        //ChapterId -> Category -> QuestionIds
        public SerializableDictionary<int, SerializableDictionary<int, List<int>>> ChapterCategoryQuestionsMap { get; set; }

        /// <summary>
        /// Returns a rounded percentage, or null when the theme and category have no questions. For
        /// example, 7 questions with 1 passed give 14.28, which is reported as 14.
        /// </summary>
        public int? GetProgress(int themeId, int categoryId, int lessonTypeId = 1)
        {
            var qIds = GetQuestionIds(themeId, categoryId);
            if (qIds.Count == 0)
            {
                return null;
            }
            // Casting to decimal before the division keeps the fraction, so 1/7 does not collapse
            // to 0. Only attempts with the requested lesson type that are passed and whose
            // question id is in the set are counted.
            var percent = (decimal)(QuestionToResultsMap.Where(e => e.Value.LessonTypeId == lessonTypeId).
                Count(t => qIds.Contains(t.Key) && t.Value.IsPassed)) / qIds.Count * 100;

            // Math.Round on decimal rounds midpoints to even, so 12.5 becomes 12.
            var rounded = Math.Round(percent);

            var res = (int)rounded;

            // A tiny share, e.g. 1 of 300 questions, gives 0.33 and rounds to 0. It is reported as
            // 1 so that any progress shows.
            if (res == 0 && percent > 0)
            {
                return 1;
            }
            // 299 of 300 gives 99.67, which rounds to 100. It is reported as 99 so that only full
            // completion reads 100.
            if (res == 100 && percent < 100)
            {
                return 99;
            }


            return (int)rounded;
        }

        /// <summary>
        /// Collects question ids for one category across the theme's chapters. It checks both
        /// levels of ChapterCategoryQuestionsMap, so a missing chapter or category adds nothing.
        /// AddRange does not remove duplicates, so a question listed under two chapters appears
        /// twice.
        /// </summary>
        public List<int> GetQuestionIds(int themeId, int categoryId)
        {
            var finalThemesList = new List<int>();
            if (ThemeToChapterMap.ContainsKey(themeId))
            {
                finalThemesList.AddRange(ThemeToChapterMap[themeId]);
            }
            else
            {
                finalThemesList.Add(themeId);
            }
            List<int> result = new List<int>();
            foreach (var thId in finalThemesList)
            {
                if (ChapterCategoryQuestionsMap.ContainsKey(thId) && ChapterCategoryQuestionsMap[thId].ContainsKey(categoryId))
                {
                    result.AddRange(ChapterCategoryQuestionsMap[thId][categoryId]);
                }
            }
            return result;
        }
    }

    [NetDataContract]
    [DebuggerDisplay("qId={QuestionId};gId={QuestionGroupId}")]
    [DebuggerStepThrough]
    public class QuestionAnsweringAttempt
    {
        public QuestionAnsweringAttempt()
        {
            DateToAnswerMap = new Dictionary<DateTime, bool>();
        }

        public int QuestionId { get; set; }
        public int QuestionGroupId { get; set; }
        public Dictionary<DateTime, bool> DateToAnswerMap { get; set; }
        public int LessonTypeId { get; set; }

        /// <summary>
        /// A question counts as passed only by its newest attempt: earlier passes do not matter,
        /// and no attempts means false.
        /// </summary>
        public bool IsPassed
        {
            get
            {
                if (DateToAnswerMap.Any())
                {
                    // Max over the keys picks the latest date, and the indexer returns that
                    // attempt's result.
                    return DateToAnswerMap[DateToAnswerMap.Max(e => e.Key)];
                }
                return false;
            }
        }
    }

    [DebuggerDisplay("{Student}")]
    [NetDataContract]    
    public class StudentTestId : TestDescriptionComm {

        public StudentComm Student { get; set; }

        /// <summary>
        /// Routes to the private static comparison below.
        /// </summary>
        public bool Equals(StudentTestId other)
        {
            return StudentTestId.Equals(this, other);
        }


        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            // The exact type is required, so an instance of a derived type never equals a
            // StudentTestId.
            if (obj.GetType() != typeof(StudentTestId))
            {
                return false;
            }
            return Equals((StudentTestId)obj);
        }


        private static bool Equals(StudentTestId left, StudentTestId right)
        {
            if (right == null)
            {
                return false;
            }
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            // Equal when both the student and testID match, each compared through object.Equals.
            return Equals(right.Student, left.Student) && Equals(right.testID, left.testID);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The unchecked block lets the multiplication wrap on overflow instead of
                // throwing. A null Student hashes as 0, so equal objects always get equal hashes.
                return ((Student != null ? Student.GetHashCode() : 0) * 397) ^ testID;
            }
        }        
    }
}
