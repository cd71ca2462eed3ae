using System.Collections.Generic;
using System.Linq;
using CommunicationsClasses.Contracts;
using TestingComponent.Classes;

namespace TestingComponent.Controllers
{
    /// <summary>
    /// Choosing in the theme training details: a theme shows its tickets and chapters with the
    /// student's progress, a ticket or a chapter starts its training.
    /// </summary>
    public partial class PracticeViewModel
    {
        private void SelectTheme(TestingTypeComm selected)
        {
            theme = selected;
            var progress = CommunicationCtrl.GetStudentProgress();

            Chapters.Clear();
            foreach (var chapter in CommunicationCtrl.GetChildrenThemesForTheme(selected.UnderlyingObject.Id))
                Chapters.Add(new ChapterDetails(chapter)
                {
                    Attempts = progress.GetQuestionIds(chapter.UnderlyingObject.Id, StudentSettings.CurrentCategoryId)
                        .Where(progress.QuestionToResultsMap.ContainsKey).Select(id => progress.QuestionToResultsMap[id]).ToList()
                });

            Tickets.Clear();
            Dictionary<int, List<int>> answered;
            progress.TicketToQuestionsMap.TryGetValue(LessonTypes.ThemeTicket, out answered);
            foreach (var ticket in ThemeTickets())
            {
                List<int> ids = null;
                Tickets.Add(new TicketDetails(ticket.Number)
                {
                    QuestionsCount = ticket.QuestionIds.Count,
                    AnsweredQuestionsCount = answered != null && answered.TryGetValue(ticket.Number, out ids) ? ids.Distinct().Count() : 0
                });
            }
            OnPropertyChanged("ThemeName");
        }

        /// <summary>As a ticket of the subject menu: menu item 135 over the theme, with this ticket.</summary>
        private void SelectTheme(TicketDetails ticket)
        {
            var item = CommunicationCtrl.GetMenuItemsForStudents().First(m => m.id == 135).Clone();
            item.IsTraining = false;
            item.LessonType = LessonTypes.ThemeTicket;
            item.Category = new List<int> { StudentSettings.CurrentCategoryId };
            item.ExternalThemes = new List<ExternalThemeComm> { new ExternalThemeComm(theme.id) };
            item.Ticket = ThemeTickets().First(t => t.Number == ticket.Number);
            item.ticketsCount = 1;
            CommunicationCtrl.StartTestPractice(item);
        }

        /// <summary>As a chapter of the subject menu: the training item made only of chapters, over this chapter.</summary>
        private void SelectTheme(ChapterDetails chapter)
        {
            var item = CommunicationCtrl.GetMenuItemsForStudents().Single(t => t.IsTraining && t.containOnlyChapters).Clone();
            item.LessonType = LessonTypes.ChapterTraining;
            item.Category = new List<int> { StudentSettings.CurrentCategoryId };
            item.ExternalThemes = new List<ExternalThemeComm> { new ExternalThemeComm(chapter.Chapter.id) };
            CommunicationCtrl.StartTestPractice(item);
        }

        private IEnumerable<CatTicketComm> ThemeTickets()
        {
            return CommunicationCtrl.GetTickets().Where(t => t.Category == StudentSettings.CurrentCategoryId && t.ThemeId == theme.UnderlyingObject.Id);
        }
    }
}
