using System;
using System.Collections.Generic;
using System.Windows;
using CommunicationsClasses.Contracts;
using CustomWpfControls;
using TestingComponent.Classes;
using CommunicationsClasses.Others;
using CustomWpfControls.Classes;

namespace TestingComponent.Models
{
    /// <summary>
    /// Базовая модель панели выбора вопросов
    /// </summary>
    /// <typeparam name="T">Базовый тип элементов, будет возвращен при выборе, отображается через ToString()</typeparam>
    public class MenuModelBase<T> : SelectableModel<T>
    {
        protected T selectedValue;

        public Func<T, List<T>> GetItems;

        private SelectableModel<T> childData;
        /// <summary>
        /// Содержит элементы, которые будет отображены при выборе пункта
        /// </summary>
        public SelectableModel<T> Children
        {
            get { return childData; }
            set
            {
                childData = value;
                RaisePropertyChanged("Children");
            }
        }

        protected override void FocusItem(SelectableItem<T> item)
        {
            // While a child menu is open, focus moves are left to the children, so this level
            // keeps its focus.
            if (Children == null || Children.Count == 0)
                base.FocusItem(item); //если вложенные элементы не открыт, то двигаем фокус, иначе пусть двигают детки
        }

        /// <summary>
        /// Удаление обработчиков и ресурсов
        /// </summary>
        protected void RemoveChildren()
        {
            // With no child menu open there is nothing to tear down, and selectedValue is kept.
            if (Children == null)
                return;

            // The remembered choice is cleared along with the children, so the next selection
            // starts fresh.
            this.selectedValue = default(T);

            Children.UserSelectedItem = null;
            Children = null;
        }

        #region private methods
        private void ProcessChildrenOnItemSelect(T selected)
        {
            RaiseItemSelected(selected);
        }
        #endregion
    }
}
