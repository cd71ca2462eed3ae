using System.Collections.Generic;
using CommunicationsClasses.Contracts;
using CustomWpfControls.Classes;
using CustomWpfControls.Html;
using Xunit;

namespace Program.Tests.CustomControls
{
    public class QuestionTests
    {
        [Fact]
        public void IsCorrectComparesTheSelectionWithTheNewCorrectAnswer()
        {
            var a = new AnswerComm { id = 1 };
            var b = new AnswerComm { id = 2 };
            var question = new CurrentQuestion { a, b };
            question.SelectedItem = a;

            question.CorrectAnswer = a;
            Assert.True(question.IsCorrect);
            question.CorrectAnswer = b;
            Assert.False(question.IsCorrect);
        }

        [Fact]
        public void PddLoadStopsAtHiddenPaths_SynopsisHiddenAndF1ShowsTheIds()
        {
            // As 004's SubjectMenuViewModel loads a category: IPDD's folder names are hidden (blank), so its
            // constructor refuses the paths and Load ends not ready.
            PddDownloader.Load("PDD/CONSP", "PDD/Data/pdd.xml");

            Assert.False(PddDownloader.IsReadyToUse);
            Assert.Equal("1.1,2.3", PddDownloader.GetHtmlForItems(new List<string> { "1.1", "2.3" }));
        }
    }
}
