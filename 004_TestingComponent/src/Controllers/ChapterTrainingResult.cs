/*
 * Holds one chapter's training figures for data binding: each setter stores its value and then
 * raises a change notification under the property's name, so bound views refresh. Nothing is
 * computed here, since the counts and PassedPercentage are all set from outside, and the
 * notification is raised even when the new value equals the old one.
 */
using CustomWpfControls;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using TestingComponent.Classes;
using System.Net.Cache;
using System.Windows.Threading;
using System.Windows;

namespace TestingComponent.Controllers
{
    public class ChapterTrainingResult : BaseModel
    {
		private string _chapterName;
		private int _countQuestions;
		private int _countErrors;
		private int _allCountQuestions;
		private int _allCountErrors;
		private int _passedPercentage;
		private bool _isFinished;
		private string _chapterDescription;

		/// <summary>
		/// The name handed to RaisePropertyChanged is a string literal, so renaming a property
		/// without changing this string leaves bound views stale.
		/// </summary>
		public string ChapterName { get { return _chapterName; } set { _chapterName = value; RaisePropertyChanged("ChapterName"); } }

		public string ChapterDescription { get { return _chapterDescription; } set { _chapterDescription = value; RaisePropertyChanged("ChapterDescription"); } }
        public int CountQuestions { get { return _countQuestions; } set { _countQuestions = value; RaisePropertyChanged("CountQuestions"); } }
        public int CountErrors { get { return _countErrors; } set { _countErrors = value; RaisePropertyChanged("CountErrors"); } }
		public int AllCountQuestions { get { return _allCountQuestions; } set { _allCountQuestions = value; RaisePropertyChanged("AllCountQuestions"); } }
		public int AllCountErrors { get { return _allCountErrors; } set { _allCountErrors = value; RaisePropertyChanged("AllCountErrors"); } }
		/// <summary>
		/// Stored as given, with no check that it stays within 0 to 100.
		/// </summary>
		public int PassedPercentage { get { return _passedPercentage; } set { _passedPercentage = value; RaisePropertyChanged("PassedPercentage"); } }

		public bool IsFinished { get { return _isFinished; } set { _isFinished = value; RaisePropertyChanged("IsFinished"); } }
    }
}
