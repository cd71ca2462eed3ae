using System.Collections.Generic;
using CommunicationsClasses.Contracts;
using CustomWpfControls;
using CustomWpfControls.Classes;

namespace TestingComponent.Models
{
    /// <summary>
    /// Модель выбора темы при старте
    /// </summary>
    public class InitPracticeModel : BaseModel
    {
        /// <summary>
        /// Элементы для отображения, 
        /// соответствуют в каждом индексом массива элементов интерфейса в макете страницы
        /// </summary>
        public List<InitPracticeItem> Items { get; set; }

        /// <summary>
        /// Элемент для отображения, используется в макете страницы
        /// </summary>
        public class InitPracticeItem : BaseModel
        {
            /// <summary>
            /// Options shown for this theme; IsMultiSelect decides whether more than one may be
            /// checked.
            /// </summary>
            public List<CheckItem> Items { get; set; }
            /// <summary>
            /// Может ли пользователь выбирать множество пунктов
            /// </summary>
            public bool IsMultiSelect { get; set; }
            /// <summary>
            /// Показывается ли элемент
            /// </summary>
            public bool HasItems { get; set; }
            /// <summary>
            /// какой по счёту начинать билет
            /// </summary>
            public int StartFromTicket{ get; set; }
            /// <summary>
            /// объект темы из бд, с которой работает отображение
            /// </summary>
            public TestingTypeComm UnderlyingTheme { get; set; }
            /// <summary>
            /// Название элемента
            /// </summary>
            public string Name { get { return UnderlyingTheme.ToString(); } }
            /// <summary>
            /// Подсказка
            /// </summary>
            public string ToolTipText { get { return UnderlyingTheme.themeTag; } }

            /// <summary>
            /// фокус
            /// </summary>
            private bool isInFocus;
            /// <summary>
            /// Raises a change notice on every set, even when the value is unchanged.
            /// </summary>
            public bool IsInFocus
            {
                get { return this.isInFocus; }
                set { this.isInFocus = value; this.RaisePropertyChanged("IsInFocus"); }
            }
        };
    }
}
