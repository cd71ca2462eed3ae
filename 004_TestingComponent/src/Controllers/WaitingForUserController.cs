/*
 * Prepares the screen shown before a ticket begins, using Mediator.NewTestState. It sets a status
 * hint, a header and a title, then an exam warning, and hooks the view's start action. The Enter
 * key and the view's start action both reach StartNewTicket, which reads Mediator.CurrentTestState
 * rather than NewTestState. View must be a WaitingForUserView, or the casts throw.
 */
using System;
using System.Windows.Input;
using CommunicationsClasses.Contracts;
using TestingComponent.Views;

namespace TestingComponent.Controllers
{
    public class WaitingForUserController : BaseController
    {   
        public override void Load()
        {
            base.Load();
            StatusBarViewModel.SetText(TextResource.StartTicketHint);
            var data = Mediator.NewTestState;
            // Non-training themes put the student's name in the header and a title built from the
            // theme and current ticket number. Training themes get only a name from
            // ThemeNameConverter and leave the header unchanged.
            if (!data.Theme.IsTraining)
            {
                //пишем инфу на вью, параметры Жребий №, Фамилия студента
                HeaderController.SetHeader(data.StudentTestId.Student.ToString());
                ((WaitingForUserView)View).SetText(String.Format(TextResource.ViewWaitingForUserTopicNameFormat,
                    data.Theme, data.GetCurrentTicketState().TicketNumber));
            }
            else
                ((WaitingForUserView) View).SetText(
                    Classes.ThemeNameConverter.GetThemeName(data.Theme, data, CommunicationCtrl));
            // Exam and ThematicExam are the only theme ids that count as exams here.
            var isExam = data.Theme.id == (int)TypeThemes.Exam || 
               data.Theme.id == (int)TypeThemes.ThematicExam;
            // For exams the text is prefix, then a warning chosen by exam kind, then the manual
            // text. Any other theme gives an empty string, so SetExamWarning is still called and
            // an earlier warning is cleared.
            var examWarning = isExam ? TextResource.ViewWaitingForUserExamWarningPrefix +
                    (data.Theme.id != (int)TypeThemes.ThematicExam ? TextResource.ViewWaitingForUserExamWarning :
                    TextResource.ViewFromThematicExamWaitingForUserExamWarning) +
                    TextResource.ViewWaitingForUserExamWarningManual : "";
            ((WaitingForUserView)View).SetExamWarning(examWarning);
            //вешаем обработчик нажатия кнопки "Приступить к работе"
            ((WaitingForUserView) View).StartNewTicket = StartNewTicket;
        }

        public override void OnKeyPressed(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                StartNewTicket();
            }    
        }

        public void StartNewTicket()
        {
            //запускаем новый билет
            CommunicationCtrl.StartNewTicket(Mediator.CurrentTestState.CurrentTicketIndex);
        }
    }
}
