using System;
using System.Linq;
using System.Text;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using TestingComponent.Classes;

namespace TestingComponent.Classes
{
    class ThemeNameConverter
    {
        #region Helper methods

        /// <summary>
        /// Builds the title for the student view; the result depends on which of the theme's
        /// grouping flags are set.
        /// </summary>
        public static string GetLongThemeName(TestingTypeComm theme, StudentTestInformation studentTest)
        {
            {
                if (theme.forStudent)
                {
                    var builder = new StringBuilder();
                    // основная тема
                    builder.Append(theme.themeName);

                    // With exactly seven external themes in training, only the bare theme name is
                    // shown, skipping group, ticket and total markers.
                    if (theme.ExternalThemes != null && theme.ExternalThemes.Count == 7 && studentTest.State.Has(TestStates.Practice))
                        return builder.ToString();

                    // если есть список экзаменационных вопросов
                    if (theme.containOnlyThemes || theme.containOnlyChapters)
                        builder.Append(MessageText.TestingGroups);

                    // название темы, если есть список экзаменационных тем
                    if (theme.containOnlyThemes && studentTest.GetCurrentTicketState() != null)
                        builder.Append(MessageText.Ticket + studentTest.GetCurrentTicketState().TicketNumber);

                    // кол-во вопросов, если есть список экзаменационных тем и режим тренировки
                    if (theme.containOnlyThemes && theme.IsTraining)
                    {
                        int count = 0;

                        // если список тем - группы вопросов, то количество 
                        // вопросов определяется как количество вопросв в группе
                        // деленное на кол-во вопросов в билете и округленное до
                        // целого
                        if (theme.IgnoreQuestionGroups)
                            count = theme.QuestionCountByCategory[StudentSettings.CurrentCategoryId] / theme.questionsPerTicketCount +
                                (theme.QuestionCountByCategory[StudentSettings.CurrentCategoryId] % theme.questionsPerTicketCount > 0 ? 1 : 0);
                        else // иначе (группировка по одному вопросу в группе)
                            count = theme.GetMaxTicketNumber(StudentSettings.CurrentCategoryId);

                        builder.Append(String.Format(MessageText.TotalTickets, count));
                    }

                    return builder.ToString();
                }
                else
                {
                    // Outside the student branch a current ticket state is required; a null one
                    // throws here, unlike the checked branch above.
                    return theme.themeName + MessageText.Ticket + studentTest.GetCurrentTicketState().TicketNumber;
                }
            }
        }

        /// <summary>
        /// In training the title is built from the theme's flags and then adjusted for retests;
        /// otherwise it names the theme and the previous ticket.
        /// </summary>
        public static string GetThemeName(TestingTypeComm theme, 
                                          StudentTestInformation info,
                                          ICommunicationController communicationCtrl)
        {
            if (info.State.Has(TestStates.Practice))
            {
                string resultName = null;

                var builder = new StringBuilder();
                // основная тема
                builder.Append(theme.themeName);

                // Same seven-external-themes rule as in GetLongThemeName, so both titles agree in
                // training.
                if (theme.ExternalThemes != null && theme.ExternalThemes.Count == 7 && info.State.Has(TestStates.Practice))
                {
                    resultName = builder.ToString();
                }
                else
                {
                    // если есть список экзаменационных вопросов
                    if (theme.containOnlyThemes || theme.containOnlyChapters)
                        builder.Append(MessageText.TestingGroups);

                    // название темы, если есть список экзаменационных тем
                    if (theme.containOnlyThemes && info.GetCurrentTicketState() != null)
                        builder.Append(MessageText.Ticket + " " + info.GetCurrentTicketState().TicketNumber);

                    // название предыдущего билета
                    if (theme.containOnlyThemes && info.CurrentTicketIndex > 0 && info.TicketsState[info.CurrentTicketIndex - 1] != null)
                        builder.Append(MessageText.Ticket + " " + info.TicketsState[info.CurrentTicketIndex - 1].TicketNumber);

                    // кол-во вопросов, если есть список экзаменационных тем и режим тренировки
                    if (theme.containOnlyThemes && theme.IsTraining)
                        builder.Append(String.Format(MessageText.TotalTickets, theme.GetMaxTicketNumber(StudentSettings.CurrentCategoryId)));

                    resultName = builder.ToString();
                }


                // На этапе назначения тестов экзаменатор может принять решение
                // о наличии переэкзаменовок. Студент об этом ничего не знает.
                // В этот момент нужно посмотреть наличие переэкзаменовок и 
                // изменить соотвествующим образом название темы
                if (!info.Theme.ExternalThemes.IsNullOrEmpty())
                {
                    // When a retest applies and the theme name already carries the retest marker,
                    // the prefixed name replaces everything built above.
                    if (info.Theme.ExternalThemes.Count == 7 && info.Theme.themeName.Contains(TestingTypeComm.RetestStr))
                    {
                        resultName = MessageText.PrefixForThemeName + info.Theme.themeName;
                    }
                    else
                    {
                        // Here resultName is used as a format string: a "{0}" in it, typically
                        // from the theme name, is filled with the name of the first external
                        // theme. First throws if GetThemesForStudents has no theme with that id.
                        resultName = String.Format(resultName,
                                                   communicationCtrl.GetThemesForStudents().First(a => a.id == info.Theme.ExternalThemes[0].id).themeName);
      
                    }
                }

                return resultName;
            }
            else
            {
                // On the first ticket there is no previous one to show, so only the theme name is
                // returned.
                if (info.CurrentTicketIndex == 0)
                    return info.Theme.themeName;
                else
                    return String.Format(MessageText.ThemeNameWithPreviousTicket,
                                         info.Theme,
                                         info.TicketsState[info.CurrentTicketIndex - 1].TicketNumber);
            }
        }

        #endregion
    }
}
