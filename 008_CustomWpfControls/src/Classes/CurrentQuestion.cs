/*
 * View model for the question on screen: an observable list of AnswerComm answers plus properties
 * such as ID, text, image, PddItems and comment, each of which raises PropertyChanged when set.
 * SelectedItem and SelectedIndex are kept in step: setting either updates the other and notifies
 * both. LoadFrom builds an instance from a QuestionComm. LoadFromServer first calls the static
 * GetQuestionFromServer delegate and then applies the correct and client answers. Images come
 * through the GetImageStreamByName delegate, so the host must assign both delegates before any
 * loading.
 */
using CommunicationsClasses.Contracts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows.Media.Imaging;

namespace CustomWpfControls.Classes
{
    public class CurrentQuestion : ObservableCollection<AnswerComm>
    {
        private int _id;
        private int _questionIndex;
        private string _questionText;
        private object _questionImage; // object: the class then loads without PresentationCore (Mono)
        private List<PddItem> _pddItems;
        private AnswerComm _selectedItem;
        private int _selectedIndex;
        private AnswerComm _correctAnswer;
        private bool _isCorrect;
        private string _comment;

        /// <summary>
        /// Static hooks supplied by the host; calling a load method while the delegate it uses is
        /// unassigned throws NullReferenceException.
        /// </summary>
        public static Func<int, AnsweredQuestionDescriptionComm> GetQuestionFromServer;
        public static Func<string, Stream> GetImageStreamByName;

        /// <summary>
        /// ObservableCollection's PropertyChanged is protected; this re-exposes it publicly by
        /// forwarding to the base event, so OnPropertyChanged calls reach subscribers added here.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged
        {
            add { base.PropertyChanged += value; }
            remove { base.PropertyChanged -= value; }
        }

        public int ID
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ID"));
            }
        }

        public int QuestionIndex
        {
            get { return _questionIndex; }
            set
            {
                _questionIndex = value;
                OnPropertyChanged(new PropertyChangedEventArgs("QuestionIndex"));
            }
        }

        public string QuestionText
        {
            get { return _questionText; }
            set
            {
                _questionText = value;
                OnPropertyChanged(new PropertyChangedEventArgs("QuestionText"));
            }
        }

        public BitmapImage QuestionImage
        {
            // The cast holds because the setter is the only place that assigns _questionImage.
            get { return (BitmapImage)_questionImage; }
            set
            {
                _questionImage = value;
                OnPropertyChanged(new PropertyChangedEventArgs("QuestionImage"));
            }
        }

        public List<PddItem> PddItems
        {
            get { return _pddItems; }
            set
            {
                _pddItems = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PddItems"));
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Comment"));
            }
        }

        /// <summary>
        /// get /will set current item in underlying <see cref="ObservableCollection{AnswerComm}" /> too
        /// </summary>
        public AnswerComm SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                // IndexOf uses AnswerComm's default equality, so an item not in the list leaves
                // _selectedItem set but _selectedIndex at -1.
                _selectedIndex = value == null ? -1 : IndexOf(value);
                OnPropertyChanged(new PropertyChangedEventArgs("SelectedItem"));
                OnPropertyChanged(new PropertyChangedEventArgs("SelectedIndex"));
            }
        }

        /// <summary>
        /// get /will set current index in underlying <see cref="ObservableCollection{AnswerComm}" /> too 
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                //изменяем и текущий объект
                if (value < 0 || value >= Count)
                {
                    _selectedItem = null;
                }
                else
                {
                    _selectedItem = this[value];
                }
                OnPropertyChanged(new PropertyChangedEventArgs("SelectedItem"));
                OnPropertyChanged(new PropertyChangedEventArgs("SelectedIndex"));
            }
        }

        /// <summary>
        /// answer selected (corrected selection or not)
        /// </summary>
        public virtual AnswerComm CorrectAnswer
        {
            get { return _correctAnswer; }
            set
            {
                _correctAnswer = value;
                // IsCorrect is computed from the selection present when this setter runs; a later
                // selection change does not recompute it. object.Equals treats two nulls as equal,
                // giving true.
                IsCorrect = Equals(_selectedItem, _correctAnswer);
                OnPropertyChanged(new PropertyChangedEventArgs("CorrectAnswer"));
                OnPropertyChanged(new PropertyChangedEventArgs("CorrectAnswerIndex"));
            }
        }

        public bool IsCorrect
        {
            get { return _isCorrect; }
            set
            {
                _isCorrect = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsCorrect"));
            }
        }

        public bool UseSavedResult { get; set; }

        public static CurrentQuestion LoadFrom(QuestionComm question)
        {
            if (question == null) return null;

            var resQuestion = new CurrentQuestion();
            // A new question starts with index -1 and no selection, so SelectedIndex is also -1.
            resQuestion.QuestionIndex = -1;
            resQuestion.SelectedItem = null;
            resQuestion.ID = question.id;
            resQuestion.QuestionText = question.text;
            resQuestion.PddItems = question.PddItems;
            resQuestion.Comment = question.Comment;
            // Answers keep the order of question.answers.
            foreach (var answer in question.answers)
            {
                resQuestion.Add(answer);
            }
            if (!string.IsNullOrEmpty(question.fileName))
            {
                resQuestion.QuestionImage = LoadImage(question.fileName);
            }
            return resQuestion;
        }

        /// <summary>
        /// Shallow copy sharing the image, PddItems and answer objects with the original.
        /// </summary>
        public CurrentQuestion Clone()
        {
            return (CurrentQuestion)MemberwiseClone();
        }

        public static CurrentQuestion LoadFromServer(int id)
        {
            var questionDescription = GetQuestionFromServer(id);
            // CorrectAnswer is applied before SelectedItem, so IsCorrect reflects the selection at
            // that moment, which LoadFrom left null.
            var resultQuestion = LoadFrom(questionDescription.question);
            resultQuestion.CorrectAnswer = questionDescription.correctAnswer;
            resultQuestion.SelectedItem = questionDescription.clientAnswer;
            return resultQuestion;
        }

        public static BitmapImage LoadImage(string fileName)
        {
            BitmapImage image = null;
            if (!string.IsNullOrEmpty(fileName))
            {
                var img = new BitmapImage();
                // OnLoad reads the whole stream during EndInit, so the bitmap stays usable after
                // the using block disposes the stream.
                img.CacheOption = BitmapCacheOption.OnLoad;
                using (var stream = GetImageStreamByName(fileName))
                {
                    // A null stream (name not found by the delegate) yields a null image rather
                    // than an exception.
                    if (stream != null)
                    {
                        img.BeginInit();
                        img.StreamSource = stream;
                        img.EndInit();
                        image = img;
                    }
                }
            }
            return image;
        }
    }
}
