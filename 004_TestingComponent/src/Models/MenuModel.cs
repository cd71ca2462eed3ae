/*
 * Handles selections in the theme menu. When no child menu is open, a selected entry's sub-entries
 * are found in Items, sorted by SortOrder and loaded into a nested MenuModel, and that child's
 * selections are passed up as this menu's own ItemSelected. An entry with no sub-entries is
 * reported at once. When a child menu is open, the parent's selection is a theme and a chapter has
 * been picked in the child, that chapter is reported along with any filter tag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CommunicationsClasses.Contracts;
using CustomWpfControls;
using TestingComponent.Classes;
using CommunicationsClasses.Others;

namespace TestingComponent.Models
{
    /// <summary>
    /// Модель панели выбора режимов тестирования
    /// </summary>
    public class MenuModel : MenuModelBase<ThemeWithStatistic>
    {
        private readonly ICommunicationController communication;
        public MenuModel(ICommunicationController communicationCtrl)
        {
            this.communication = communicationCtrl;
        }

        protected override void ProcessItemSelected(object selected)
        {
            // The `as` cast gives null for anything that is not a
            // SelectableItem<ThemeWithStatistic>, such as a SortModel, and that case falls through
            // to the base handling.
            ThemeWithStatistic statItem = (selected as CustomWpfControls.Classes.SelectableItem<ThemeWithStatistic>)?.Item;
            if (this.Children == null)
            {
                if (statItem != null)
                {
                    selectedValue = statItem;
                    // The entry is looked up again in Items by id. If it is flagged
                    // containOnlyChapters, its children are entries flagged containOnlyThemes
                    // whose parentID equals its UnderlyingObject.Id. Otherwise they are entries
                    // flagged containOnlyChapters whose parentID equals its id.
                    List<ThemeWithStatistic> childThemes = Items.Find(t => t.Theme.id == statItem.Theme.id).Theme.containOnlyChapters
                        ? Items.FindAll(th => th.Theme.containOnlyThemes && th.Theme.parentID == statItem.Theme.UnderlyingObject.Id)
                        : Items.FindAll(th => th.Theme.containOnlyChapters && th.Theme.parentID == statItem.Theme.id);
                    
                    if (childThemes.Count > 0)
                    {
                        // The nested menu is given the same communication controller as this one.
                        this.Children = new MenuModel(this.communication);
                        childThemes.Sort((t1, t2) => t1.Theme.SortOrder.CompareTo(t2.Theme.SortOrder));
                        // This subscription is what carries a child's selection up through this
                        // menu's RaiseItemSelected.
                        this.Children.ItemSelected += child => this.ProcessChildrenOnItemSelect(child);
                        this.Children.Load(childThemes);                  
                    }
                    else
                        this.ProcessChildrenOnItemSelect(statItem);
                }
                else
                {
                    base.ProcessItemSelected(selected);
                } 
            }

            else if (this.Children != null && selectedValue.Theme.isTheme && ((MenuModel)this.Children).selectedValue?.Theme.isChapter == true)
            {
                // Any exception thrown while reporting is written to the log and not rethrown.
                try
                {
                    // Reports the chapter chosen in the child menu, with the filter tag when the
                    // selection is a sort choice.
                    RaiseItemSelected(((MenuModel)this.Children).selectedValue, (selected as SortModel)?.filterTag);
                }
                catch (Exception e)
                {
                    if(e is NullReferenceException)
                        Log.WriteException(e);
                    else
                        Log.WriteException(e);
                }
            }
        }

        private void ProcessChildrenOnItemSelect(ThemeWithStatistic selected)
        {
            this.RaiseItemSelected(selected);
        }
    }
}
