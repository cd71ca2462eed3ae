/*
 * Drives the practice screen through three selectable lists: themes, tickets and chapters. Each
 * list sends the item the user picks to SelectTheme. Load refills the theme list from the
 * communication controller, keeping only entries flagged as themes, then rebinds the view and
 * selects the first theme before the base load runs. Escape switches the mediator back to the
 * practice-initialization state.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CommunicationsClasses.Contracts;
using TestingComponent.Controllers;

namespace TestingComponent.Controllers
{
    public partial class PracticeViewModel : BaseControllerViewModel
    {
        #region Private Members
        private TestingTypeComm theme;
        private List<TestingTypeComm> themes;
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns an empty string while no theme is held, so bindings show nothing rather than
        /// reading from null.
        /// </summary>
        public string ThemeName { get { return theme == null ? string.Empty : theme.themeName; } }

        public CustomWpfControls.Classes.SelectableModel<CommunicationsClasses.Contracts.TestingTypeComm> Themes { get; set; }

        public CustomWpfControls.Classes.SelectableModel<TicketDetails> Tickets { get; set; }

        public CustomWpfControls.Classes.SelectableModel<ChapterDetails> Chapters { get; set; }
        #endregion

        #region .ctor
        public PracticeViewModel()
            : base()
        {
            Tickets = new CustomWpfControls.Classes.SelectableModel<TicketDetails>();
            // Each handler passes the picked item to the SelectTheme that accepts that item's
            // type.
            Tickets.UserSelectedItem += (TicketDetails t) => this.SelectTheme(t);

            Chapters = new CustomWpfControls.Classes.SelectableModel<ChapterDetails>();
            Chapters.UserSelectedItem += (ChapterDetails t) => this.SelectTheme(t);

            Themes = new CustomWpfControls.Classes.SelectableModel<TestingTypeComm>();
            Themes.UserSelectedItem += (t) => this.SelectTheme(t);
        }
        #endregion

        #region Base
        public override void Load(object args)
        {
            //Начитывем темы и устанавливаем
            Themes.Clear();
            foreach (var theme in CommunicationCtrl.GetThemesForStudents())
                if (theme.isTheme) //Только темы, разделы и подгруппы не обрабатываются
                    Themes.AddItem(theme);
            // Clearing DataContext first makes WPF rebind every binding, because assigning the
            // same instance again would not count as a change.
            this.View.DataContext = null;
            this.View.DataContext = this;

            // The first theme is selected; with none passing the isTheme filter, none is.
            if (Themes.Count > 0)
                SelectTheme(Themes[0].Item);
            base.Load();
        }
        public override void OnKeyPressed(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape is consumed here and leaves practice for the InitializingPractice state.
                // The base handler still runs afterwards with the event already marked handled.
                e.Handled = true;
                Mediator.RaiseSwitchToState(Classes.MainFormStates.InitializingPractice);
            }
            base.OnKeyPressed(e);
        }
        #endregion 
    }
}
