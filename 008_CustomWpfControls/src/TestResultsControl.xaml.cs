/*
 * A results grid for a finished test, bound to a TestingResult of tickets (rows) that each hold
 * question states (columns). The control keeps one selected question in current, along with its
 * row and column indices. Left and Right step through a flat list of answered questions, and Up
 * and Down move to an answered question in the neighbouring row. Return toggles the selected
 * question's popup. While that popup is open, F1, F2, F3 and F11 load the question from the server
 * and open comment or image dialogs. Mouse hover over a row item selects the item and opens its
 * popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CustomWpfControls.Classes;
using CustomWpfControls.Children;
using CommunicationsClasses.Others;
using TestingComponent.Classes;
using CommunicationsClasses.Contracts;
using CustomWpfControls.Message;

namespace CustomWpfControls
{
    /// <summary>
    /// Interaction logic for TestResultsControl.xaml
    /// </summary>
    public partial class TestResultsControl : UserControl
    {
        /// <summary>
        /// Holds every answered question across all tickets, in ticket-then-question order, and
        /// drives Left/Right. It is built lazily while null.
        /// </summary>
        List<QuestionStateResult> prevNextList;
        private QuestionStateResult current;
	    /// <summary>
	    /// These are the indices of current in model.Tickets and in that ticket's QuestionsState,
	    /// and Up/Down read them. Each stays -1 until the first Select.
	    /// </summary>
	    private int currentTicket = -1;
	    private int currentQuestion = -1;

	    private TestingResult model
	    {
		    get { return DataContext as TestingResult; }
	    }

	    public TestResultsControl()
	    {
		    this.InitializeComponent();
		    this.DataContextChanged+=TestResultsControl_DataContextChanged;
	    }

	    /// <summary>
	    /// Selection happens only when the new context has tickets and the first ticket has an
	    /// answered question; the first entry of the answered list is then chosen.
	    /// </summary>
	    private void TestResultsControl_DataContextChanged(object sender,
		    DependencyPropertyChangedEventArgs e)
	    {
		    if (e.NewValue is TestingResult)
		    {
			    var res = (TestingResult) e.NewValue;
			    if (res.Tickets.Any())
			    {
				    //Первый билет, не пустой его ответ. Билет + вопрос
					var firstAnsweredQuestionInTicket = res.Tickets[0].QuestionsState.FirstOrDefault
						(n => n.StudentAnswerIDs.Count > 0);
				    if (firstAnsweredQuestionInTicket != null)
				    {
					    if (prevNextList == null)
					    {
						    BuildPrevNextList();
					    }
					    Select(prevNextList[0]);
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// This is called by the host for each key. Return is handled first. The F-keys act only
	    /// while the current popup is shown. Arrow navigation comes last.
	    /// </summary>
	    public void KeyPress(Key key)
	    {
		    if (model == null || model.Tickets == null || model.Tickets.Count == 0)
		    {
			    return;
		    }

		    if (key == Key.Return)
		    {
			    //Повторное нажатие не должно сбрасывать выделение
			    ProcessEnter();
			}

			if (current != null && current.ShowPopup)
		    {
			    if (key == Key.F1)
			    {
				    // The popup is hidden around the ShowPddOrComment call and shown again
				    // afterwards. F1 passes true and F2 passes false.
				    current.ShowPopup = false;

				    var loadedQuestion = CustomWpfControls.Classes.CurrentQuestion.GetQuestionFromServer(current.ID);
						TestApplication.ShowPddOrComment(loadedQuestion.question
						.PddItems.Select(n => n.UrlName).ToList(), loadedQuestion.question.Comment, true);

				    current.ShowPopup = true;
			    }

			    if (key == Key.F2)
			    {
				    current.ShowPopup = false;

				    var loadedQuestion = CustomWpfControls.Classes.CurrentQuestion.GetQuestionFromServer(current.ID);

				    TestApplication.ShowPddOrComment(loadedQuestion.question.PddItems.Select(n => n.UrlName).ToList(),
					    loadedQuestion.question.Comment, false);
				    current.ShowPopup = true;
			    }

			    if (key == Key.F11 || key==Key.F3)
			    {
				    // F3 and F11 open the question image in a modal message window. A question
				    // without an image ends the key handling here.
				    var item = AnsweredQuestionVM.LoadFromServer(current.ID);
				    if (item.QuestionImage == null)
				    {
					    return;
				    }

					current.ShowPopup = false;
				    var openedAt = DateTime.Now;
					MessageWindowBase imageWindow;
				    if (GlobalSettings.IsChildrenApp)
						imageWindow = new Children.MessageWindow();
				    else
					imageWindow=new Message.MessageWindow();
				    // Registering F11 and F3 as escape keys lets a second press of the same key
				    // close the viewer. The base window needs the key-down inside itself, so the
				    // release of the opening key is ignored.
				    imageWindow.SetAdditionalEscapeKeys(Key.F11);
					imageWindow.SetAdditionalEscapeKeys(Key.F3);
					
				    var img = new Image() { Source = item.QuestionImage };

				    img.MouseUp += (c, d) =>
				    {
						// A mouse-up within one second of opening is ignored; for example, a
						// release 0.4 s after opening is dropped. Later clicks close the enclosing
						// MessageWindowBase found by walking up from the image.
						if ((DateTime.Now - openedAt) < new TimeSpan(0,0,1))
							return;
					    UIHelpers.TryFindParent<MessageWindowBase>(img).NeedClose();
				    };
				    imageWindow.SetChild(img);
                    TestApplication.ShowMessageDialog(imageWindow);
					current.ShowPopup = true;
			    }
			}

		    if (prevNextList == null)
		    {
			    BuildPrevNextList();
		    }
		    // With no answered questions at all, arrow keys have nothing to navigate.
		    if (prevNextList.IsNullOrEmpty())
		    {
			    return;
		    }


		    if (key == Key.Left || key == Key.Right || key == Key.Up || key==Key.Down)
		    {
			    //Если текущего нет, то выбираем первый
			    if (current == null)
			    {
				    Select(prevNextList[0]);
				    return;
			    }

			    if (key == Key.Left)
			    {
				    Select(FindPrev());
			    }
			    if (key == Key.Right)
			    {
				    Select(FindNext());
			    }
			    int tick = currentTicket;
				if (key==Key.Up)
			    {
					//Не верхняя строка
					if (currentTicket == 0)
						return;
					tick--;
				    // This looks for an answered question in the row above near the same column.
				    // If that row has none, the selection stays on current.
				    Select(FindAnswered(tick, currentQuestion)??current);
			    }

			    if (key == Key.Down)
			    {
				    //Не последняя строка
					if (currentTicket == model.Tickets.Count - 1)
						return;
					tick++;
					Select(FindAnswered(tick, currentQuestion) ?? current);

			    }
		    }
	    }

	    /// <summary>
	    /// Находит отвеченный вопрос в нужном тигкте или вопрос.
		/// Если пустой, то делаем два шага: в сторону текущего столбца и от текущего столбца
	    /// </summary>
	    /// <param name="tick">номер билета из общего списка</param>
	    /// <param name="quest">номер вопроса</param>
	    private QuestionStateResult FindAnswered(int tick, int quest)
	    {
		    // The requested cell is returned when it has answers. Otherwise the search walks right
		    // while quest >= currentQuestion and left while quest <= currentQuestion, and the
		    // starting column tries right first. Example with currentQuestion 3 and answers at
		    // columns 1 and 6: the search checks 3, 4, 5 and 6 and returns 6. With answers only at
		    // 1, the right walk runs past the end and yields null, so the left walk then checks 2
		    // and 1 and returns 1. Out-of-range indices give null.
		    QuestionStateResult res = null;

		    if (tick >= 0 && tick < model.Tickets.Count)
		    {
			    TicketStateResult ticket = model.Tickets[tick];
			    if (quest >= 0 && quest < ticket.QuestionsState.Count)
			    {
					var item = ticket.QuestionsState[quest];
				    if (!item.StudentAnswerIDs.IsNullOrEmpty())
				    {
						return item;
				    }

					if (quest >= currentQuestion)
					{
						res = FindAnswered(tick, quest + 1);
					}
				    if (res == null && quest <= currentQuestion)
				    {
						res= FindAnswered(tick, quest - 1);
				    }

				}
			}

		    return res;
	    }

	    private QuestionStateResult FindNext()
		
	    {
		    // Equals identifies current. The last entry maps to itself, and a current missing from
		    // the list maps to the first entry.
		    for (int i = 0; i < prevNextList.Count; i++)
		    {
			    if (prevNextList[i].Equals(current))
			    {
				    if (i == prevNextList.Count - 1)
					    return current;
				    else
					    return prevNextList[i + 1];
			    }
		    }
		    return prevNextList[0];
	    }

	    private QuestionStateResult FindPrev()
	    {
		    // This returns the entry before current. The first entry maps to itself, and a current
		    // missing from the list leaves prev on the last entry.
		    QuestionStateResult prev = prevNextList[0];
			foreach (QuestionStateResult cur in prevNextList)
			{
				if (cur.Equals(current))
					break;
				prev = cur;
			}

		    return prev;
	    }

	    private void BuildPrevNextList()
	    {
		    // The list is reset to empty first, so a missing model still leaves a non-null list,
		    // which KeyPress treats as nothing to navigate. KeyPress and the constructor-attached
		    // handler build the list only while it is null. UserControl_DataContextChanged calls
		    // this method unconditionally.
		    prevNextList = new List<QuestionStateResult>();
		    if (model == null || model.Tickets == null ||
				model.Tickets.Count == 0)
		    {
			    return;
		    }
		    // SelectMany keeps ticket order and then question order, so Right walks along a row
		    // before moving to the next one.
		    prevNextList = model.Tickets.SelectMany(n => n.QuestionsState)
			    .Where(m => !m.StudentAnswerIDs.IsNullOrEmpty()).ToList();
	    }

	    private void Select(QuestionStateResult itemToSelect)
	    {
		    // Clearing every item first ensures at most one item is flagged IsSelectedFromUI.
		    ClearSelection();

		    foreach (TicketStateResult ticket in model.Tickets)
		    {
			    foreach (QuestionStateResult quest in ticket.QuestionsState)
			    {
				    if (quest.Equals(itemToSelect))
				    {
					    itemToSelect.IsSelectedFromUI = true;
					    current = itemToSelect;
					    currentTicket = model.Tickets.IndexOf(ticket);
					    // The indices are recovered with IndexOf so that Up/Down can move from the
					    // new position.
					    currentQuestion = ticket.QuestionsState.IndexOf(quest);
					    break;
				    }
			    }
		    }
	    }

	    private void ClearSelection()
	    {
		    if (model == null || model.Tickets == null)
		    {
			    return;
		    }

		    foreach (TicketStateResult ticket in model.Tickets)
		    {
			    foreach (QuestionStateResult quest in ticket.QuestionsState)
			    {
				    quest.IsSelectedFromUI = false;
				    // Popups are closed as well, so moving the selection hides the previous popup.
				    quest.ShowPopup = false;
			    }
		    }
	    }

	    private void ProcessEnter()
	    {
		    if (current == null)
		    {
			    return;
		    }

		    current.ShowPopup = !current.ShowPopup;

	    }

	    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	    {
		    BuildPrevNextList();
	    }

	    private void TestResultsRowsControl_ItemMouseEnter(object sender, RoutedEventArgs e)
	    {
		    var args = (ItemsSelectedRoutedEventArgs) e;
		    if (args.SelectedObjects == null || !args.SelectedObjects.Any())
		    {
			    return;
		    }

		    var item = args.SelectedObjects.First() as QuestionStateResult;
		    if (item == null)
		    {
			    return;
		    }

		    // Hovering reacts only to answered questions. Select closes all other popups before
		    // this one opens.
		    if (!item.StudentAnswerIDs.IsNullOrEmpty())
		    {
				Select(item);
			    item.ShowPopup = true;
		    }
	    }

	    private void TestResultsRowsControl_ItemMouseLeave(object sender, RoutedEventArgs e)
	    {
		    var args = (ItemsSelectedRoutedEventArgs) e;
		    if (args.SelectedObjects == null || !args.SelectedObjects.Any())
		    {
			    return;
		    }

		    var item = args.SelectedObjects.First() as QuestionStateResult;
		    if (item == null)
		    {
			    return;
		    }

			// Leaving an item hides its popup but keeps it selected.
			item.ShowPopup = false;

	    }

	    private void TestResutRowControlMouseUp(object sender, MouseButtonEventArgs e)
	    {
			UIHelpers.TryFindFromPoint<TestResultsRowsControl>(this, Mouse.GetPosition(this));
	    }
    }
}
