using System;
using System.Windows;
using System.Windows.Controls;
using CustomWpfControls.Classes;
using CommunicationsClasses;

namespace TestingComponent.Classes
{
    /// <summary>
    /// класс для описания вопроса в группе вопросов
    /// </summary>
    public class QuestionInGroup
    {
        /// <summary>
        /// id вопроса
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// индекс вопроса по порядку
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Shows the one-based position, so Index 0 is displayed as "1".
        /// </summary>
        public override string ToString()
        {
            return (Index + 1).ToString();
        }
    }

    /// <summary>
    /// класс для представления списка для выбора ответа из нескольких
    /// </summary>
    public class QuestionsInGroupModel : SelectableModel<QuestionInGroup>
    {
        //переопределяем как будет называться и выделятся вопросы
        protected override void FocusItem(SelectableItem<QuestionInGroup> item)
        {}

        //переопределяем при выборе вопроса Пользователем
        protected override void ProcessItemSelected(object selected = null)
        {
            // Anything that is not a SelectableItem of QuestionInGroup, including null, is
            // ignored.
            var item = selected as SelectableItem<QuestionInGroup>;
            if (item == null) return;//нечего обрабатывать
            // Clears every other item first so exactly one question stays selected.
            foreach (var itm in this)
                if (!itm.Equals(item))
                    itm.IsSelected = false;
            item.IsSelected = true;
            // Subscribers get the question itself, not the wrapping item.
            if (UserSelectedItem != null)
                UserSelectedItem(item.Item);
        }
    }
}
