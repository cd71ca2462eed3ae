/*
 * Holds the complete set of themes, categories and questions as four lookup maps: a three-level
 * int map under each theme id, a set of theme ids per question id, the question object per
 * question id, and a list of child testing types per parent. The constructor creates every map, so
 * a fresh instance never holds a null map.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CommunicationsClasses.Contracts
{
    public class AllThemesAndQuestions
    {
        public AllThemesAndQuestions()
        {
            ThemeIdToCategoryToQuestionsMap = new SerializableDictionary<int, SerializableDictionary<int, SerializableDictionary<int, int>>>();
            // A HashSet per question keeps each theme id at most once, however often it is added.
            QuestionIdToThemesMap = new SerializableDictionary<int, HashSet<int>>();
            QuestionIdToQuestionMap = new SerializableDictionary<int, QuestionComm>();
            ParentChildThemes = new SerializableDictionary<TestingTypeComm, List<TestingTypeComm>>();
        }
        public SerializableDictionary<int, SerializableDictionary<int, SerializableDictionary<int, int>>> ThemeIdToCategoryToQuestionsMap { get; set; }
        public SerializableDictionary<int, HashSet<int>> QuestionIdToThemesMap { get; set; }
        public SerializableDictionary<int, QuestionComm> QuestionIdToQuestionMap { get; set; }
        public SerializableDictionary<TestingTypeComm, List<TestingTypeComm>> ParentChildThemes { get; set; }
    }    
}
