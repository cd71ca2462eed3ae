using System;
using System.CodeDom;
using System.Collections.Generic;


using CommunicationsClasses.Others;


namespace CommunicationsClasses.Contracts
{
    /// <summary>
    /// Record of one question's state within a ticket, compared by value so a changed answer or
    /// state can be detected after transfer.
    /// </summary>
    [NetDataContract]
    [System.Diagnostics.DebuggerDisplay("State={State}")]
    public class QuestionStateComm
    {
        public int Index {get;set;}
        public int ID { get; set; }
        public int GroupId { get; set; }
        /// <summary>
        ///Идентификаторы ВАРИАНТОВ ответов
        /// </summary>
        public List<int> StudentAnswerIDs { get; set; } 

        /// <summary>
        ///Индексы вариантов ответов для последующего отслеживания положения
        /// при перемешивании в DataGrid. 
        /// </summary>
        public List<int> StudentAnswerIndexes { get; set; }
        /// <summary>
        /// Идентификатор правильного ВАРИАНТА ответа.
        /// </summary>
        public int CorrectAnswerID { get; set; }

        /// <summary>
        /// Индекс вариантов правильного ответа для последующего отслеживания положения
        /// При перемешивании в DataGrid
        /// </summary>
        public int CorrectAnswerIndex { get; set; }

        /// <summary>
        /// Состояние вопроса
        /// </summary>
        public QuestionStates State { get; set; }     
       
        /// <summary>
        /// Даёт возможность студенту выбрать ответ 
        /// – true - он узнаёт какой вариант ответа выбран другими студентами
        /// – false - он не узнаёт результат выбора других студентов.
        /// </summary>
        public bool CanChooseAnswer { get; set; }

        /// <summary>
        /// Порядок сортировки вариантов ответов учителем.
        /// </summary>
        public int[] SortOrder { get; set; }

        public QuestionStateComm()
        {
            // Both answer lists start empty rather than null, so equality and scoring can read
            // them on a fresh instance.
            StudentAnswerIDs = new List<int>();
            StudentAnswerIndexes = new List<int>();
        }

        /// <summary>
        /// Сравнение на равенство состояния вопроса
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(QuestionStateComm other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // GroupId and SortOrder take no part in equality, so two states differing only there
            // compare equal.
            return other.Index == Index &&
               other.ID == ID && 
               Utils.IsArraysEquals( other.StudentAnswerIDs,  StudentAnswerIDs) && 
               Utils.IsArraysEquals( other.StudentAnswerIndexes,  StudentAnswerIndexes) &&
               other.CorrectAnswerID == CorrectAnswerID &&
                other.CorrectAnswerIndex == CorrectAnswerIndex && 
                Equals(other.State, State) && 
                other.CanChooseAnswer.Equals(CanChooseAnswer);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match: a subclass instance never equals a base instance, which keeps
            // Equals symmetric.
            if (obj.GetType() != (typeof(QuestionStateComm))) return false;
            return Equals((QuestionStateComm)obj);
        }

        public override int GetHashCode()
        {
            // Hashes on Index only; this stays consistent with Equals because equal states always
            // share an Index.
            return Index;
        }       

        /// <summary>
        /// Error weight of the question: one divided by the number of sorted answer variants.
        /// </summary>
        public decimal ErrorWeight { get { return 1.0m / SortOrder.Length; } }

        
    }
}
