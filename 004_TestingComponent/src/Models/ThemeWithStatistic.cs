/*
 * Wraps a TestingTypeComm for the mode menu, together with a completion percentage. The
 * constructor copies the theme's name, tag and id into its own properties. Setting Progress also
 * notifies the two flags derived from it, and Equals compares entries by Id alone.
 */
using CommunicationsClasses.Contracts;
using CustomWpfControls;

namespace TestingComponent.Models
{
    /// <summary>
    /// Элемент в панели выбора режимов тестирования
    /// </summary>
    public class ThemeWithStatistic : BaseModel
    {
        public TestingTypeComm Theme { get; set; }

        /// <summary>
        /// A null theme throws as soon as its fields are read.
        /// </summary>
        public ThemeWithStatistic(TestingTypeComm theme)
        {
            this.Theme = theme;
            this.ThemeName = theme.themeName;
            this.ThemeTag = theme.themeTag;
            this.Id = theme.id;
        }
        
        /// <summary>
        /// Развернут или нет
        /// </summary>
        public bool IsExpanded { get; set; }

        public string ThemeName { get; set; }

        public string ThemeTag { get; set; }

        public int Id { get; set; }

        private int progress;
        /// <summary>
        /// Процент выполнения, 100 - обучение закончено
        /// </summary>
        public int Progress
        {
            get
            {
                return this.progress;
            }
            set
            {
                this.progress = value;
                RaisePropertyChanged("Progress");
                // IsComplited and IsVisible have no setters of their own, so they are notified
                // here to keep bindings in step with Progress.
                RaisePropertyChanged("IsComplited");
                RaisePropertyChanged("IsVisible");
            }
        }
        /// <summary>
        /// Пройдена ли тема полностью
        /// </summary>
        public bool? IsComplited
        {
            get
            {
                // This is true only at exactly 100, so both 99 and 101 give false.
                return (Progress == 100);
            }
        }
        /// <summary>
        /// Отображать ли элемент
        /// </summary>
        public bool IsVisible
        {
            get
            {
                // A Progress of 0 or less hides the entry.
                return this.Progress > 0;
            }
        }

        public override bool Equals(object obj)
        {
            // Null or any other type is unequal, and two entries with the same Id are equal even
            // if their names differ.
            ThemeWithStatistic t = obj as ThemeWithStatistic;
            if (t != null)
                return (this.Id == t.Id);
            return false;
        }
    }
}
