/*
 * Shows a list of integers and lets the user pick one by clicking its button, through the model's
 * own selection callback, with Left/Right and other keys handled by the model, or with a random
 * button, then stores the pick in SelectedValue and asks the base window to close. SetSource
 * builds the model and must run before any key is released, because the key handler uses _model
 * without a check. A result of -1 means nothing was chosen.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Application = System.Windows.Application;
using CommunicationsClasses.Others;
using CustomWpfControls.Classes;
using Key = System.Windows.Input.Key;
using UserControl = System.Windows.Controls.UserControl;

namespace CustomWpfControls
{
    /// <summary>
    /// Interaction logic for ChooseNumberWindow.xaml
    /// </summary>
    public partial class ChooseNumberWindow : Message.MessageWindowBase
    {
        private SelectableModel<int> _model;

        public ChooseNumberWindow()
        {
            InitializeComponent();
            // -1 marks cancellation, so a window closed before any pick reports -1.
            this.SelectedValue = -1;
            this.PreviewKeyUp += ChooseNumberWindow_PreviewKeyUp;
        }

        void ChooseNumberWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            _model.ProcessKeyPressed(e);
            // Handling every key here, whatever the model did with it, stops the bubbling KeyUp
            // from reaching other handlers.
            e.Handled = true;
        }

        public void SetSource(List<int> source)
        {
            // Each call builds a fresh model, so items from an earlier call do not carry over.
            _model = new ChooseNumberModel();
            // The model reports a chosen item through this callback, which closes the window the
            // same way a button click does.
            _model.UserSelectedItem = ItemSelectedAction;
            foreach (var item in source)
                _model.Add(item);
            // source must hold at least one item. The first item starts selected; the result
            // stays -1 (cancelled) until a number is chosen.
            _model[0].IsSelected = true;
            _model.SelectedItem = _model[0];
            DataContext = _model;
        }

        public int SelectedValue { get; private set; }

        public void SetTitle(string text)
        {
            tbTitle.Text = text;
        }

        private void btRand_Click(object sender, RoutedEventArgs e)
        {
            // The random result is whatever GlobalSettings.RandomTicket holds; it is not checked
            // against the list.
            SelectedValue = GlobalSettings.RandomTicket;
            NeedClose();
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            SelectedValue = -1;
            NeedClose();
        }

        private void ItemSelectedAction(int i)
        {
            SelectedValue = i;
            NeedClose();
        }

        private void btTicketIndex_Click(object sender, RoutedEventArgs e)
        {
            // Each number button's DataContext must be a SelectableItem<int>, or this cast throws.
            SelectedValue = ((SelectableItem<int>) ((Button) sender).DataContext).Item;
            NeedClose();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Moves keyboard focus to the next focusable element once the control has loaded.
            MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        protected override void EscapeKeyPressed(Key key)
        {
            // Escape only resets the result to -1; unlike the buttons, nothing here calls
            // NeedClose.
            SelectedValue = -1;
        }
    }

    /// <summary>
    /// Left and Right step through the items, and every key, those two included, is then passed on
    /// to the base model.
    /// </summary>
    class ChooseNumberModel : SelectableModel<int>
    {
        public override void ProcessKeyPressed(KeyEventArgs e)
        {
            // With no items the base model is not called either.
            if (Items.Count == 0)
                return;

            if (e.Key == Key.Left)
            {
                GetPrevValue();
                e.Handled = true;
            }
            else if (e.Key == Key.Right)
            {
                GetNextValue();
                e.Handled = true;
            }

            base.ProcessKeyPressed(e);
        }
    }
}
