using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.Text;
using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using Xunit;

namespace Program.Tests
{
    public class ContractTests
    {
        static QuestionStateComm Q(int index, QuestionStates state, int weight) =>
            new QuestionStateComm { Index = index, ID = index, State = state, SortOrder = new int[weight] };

        [Fact]
        public void ScoreCountsCorrectAnswersByWeightOnlyWhenPassed()
        {
            var ticket = new TicketState
            {
                State = TestStates.Passed,
                QuestionsState = new List<QuestionStateComm> { Q(0, QuestionStates.Correct, 2), Q(1, QuestionStates.Mistaken, 4) }
            };
            Assert.Equal(6.67m, Math.Round(ticket.Score, 2));
            ticket.State = TestStates.Finished;
            Assert.Equal(0m, ticket.Score);
        }

        [Theory]
        [InlineData(0, 5, false)]
        [InlineData(10, 9, false)]
        [InlineData(10, 10, true)]
        public void TimeIsUpOnlyWithALimit(int limit, int spent, bool up)
        {
            var ticket = new TicketState { DefaultTime = TimeSpan.FromMinutes(limit), SpentTime = TimeSpan.FromMinutes(spent) };
            Assert.Equal(up, ticket.IsTimeIsUp);
        }

        [Fact]
        public void ProgressCountsLatestPassedAttemptsAndNeverRoundsToTheEnds()
        {
            var progress = new StudentProgressInfoComm();
            Assert.Null(progress.GetProgress(1, 2));
            progress.ChapterCategoryQuestionsMap[1] = new SerializableDictionary<int, List<int>> { { 2, Enumerable.Range(1, 300).ToList() } };
            var attempt = new QuestionAnsweringAttempt { QuestionId = 7, LessonTypeId = 1 };
            attempt.DateToAnswerMap[DateTime.Today] = false;
            attempt.DateToAnswerMap[DateTime.Today.AddDays(1)] = true;
            progress.QuestionToResultsMap[7] = attempt;
            Assert.Equal(1, progress.GetProgress(1, 2));
            Assert.Null(progress.GetProgress(1, 3));
            progress.ThemeToChapterMap[10] = new List<int> { 1 };
            Assert.Equal(1, progress.GetProgress(10, 2));
        }

        [Fact]
        public void CloneOfTestInformationEqualsTheOriginal()
        {
            var info = new StudentTestInformation
            {
                State = TestStates.Started,
                TicketsState = new[] { new TicketState { State = TestStates.Started, QuestionsState = new List<QuestionStateComm> { Q(0, QuestionStates.Current, 1) } } },
                AllQuestionsState = new SerializableDictionary<int, QuestionStates> { { 5, QuestionStates.Correct } }
            };
            var copy = info.Clone();
            Assert.NotSame(info.TicketsState[0], copy.TicketsState[0]);
            Assert.Equal(info, copy);
            Assert.Equal(QuestionStates.Correct, copy.AllQuestionsState[5]);
            copy.TicketsState[0].QuestionsState[0].State = QuestionStates.Mistaken;
            Assert.NotEqual(info, copy);
        }

        [Fact]
        public void DirectoriesAndThemeMapsRoundTripThroughBothSerializers()
        {
            var dirs = new Directories();
            dirs.InitDirectory(new List<Category> { new Category { id = 2, Name = "B" } });
            var parent = new TestingTypeComm { id = 3, themeName = "P" };
            var all = new AllThemesAndQuestions();
            all.ParentChildThemes[parent] = new List<TestingTypeComm> { parent, new TestingTypeComm { id = 4 } };
            foreach (bool net in new[] { false, true })
            {
                Assert.Equal("B", RoundTrip(dirs, net).Get<Category>().Single().Name);
                Assert.Equal(new[] { 3, 4 }, RoundTrip(all, net).ParentChildThemes[parent].Select(t => t.id));
            }
            var written = new MemoryStream();
            new NetDataContractSerializer().WriteObject(written, new Version(1, 2));
            written.Position = 0;
            Assert.ThrowsAny<SerializationException>(() => ContractSerializer().ReadObject(written));
        }

        static XmlObjectSerializer ContractSerializer() =>
            new NetDataContractAttribute.NetDataContractSerializerOperationBehavior(new OperationDescription("Op", new ContractDescription("C")))
                .CreateSerializer(typeof(object), "Op", "", new List<Type>());

        static T RoundTrip<T>(T value, bool net)
        {
            XmlObjectSerializer serializer = net ? ContractSerializer() : new DataContractSerializer(typeof(T));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, value);
            stream.Position = 0;
            return (T)serializer.ReadObject(stream);
        }

        [Fact]
        public void AnswersWithEqualSortOrderCompareTheSameEachTime()
        {
            var comparer = new AnswerComparer();
            var first = new AnswerComm { SortOrder = 1 };
            var second = new AnswerComm { SortOrder = 1 };
            for (int i = 0; i < 20; i++)
            {
                Assert.Equal(0, comparer.Compare(first, first));
                Assert.Equal(-comparer.Compare(first, second), comparer.Compare(second, first));
            }
        }

        [Fact]
        public void PackedFileIsReadByNameIgnoringCase()
        {
            var index = new SerializableDictionary<string, Duple<int, int>>();
            byte[] payload = Encoding.UTF8.GetBytes("hello world");
            var indexStream = new MemoryStream();
            byte[] indexBytes = new byte[0];
            // The payload's offset depends on the index's length: write the index until both agree.
            while (!index.ContainsKey("readme.txt") || index["readme.txt"].Item1 != 4 + indexBytes.Length)
            {
                index["readme.txt"] = new Duple<int, int>(4 + indexBytes.Length, payload.Length);
                indexStream.SetLength(0);
                new DataContractSerializer(typeof(SerializableDictionary<string, Duple<int, int>>)).WriteObject(indexStream, index);
                indexBytes = indexStream.ToArray();
            }
            string path = Path.GetTempFileName();
            using (var file = new ObfuscateStream(File.Create(path)))
            {
                file.Write(BitConverter.GetBytes(indexBytes.Length), 0, 4);
                file.Write(indexBytes, 0, indexBytes.Length);
                file.Write(payload, 0, payload.Length);
            }
            Assert.NotEqual(payload, File.ReadAllBytes(path).Skip(4 + indexBytes.Length).ToArray());
            using (var reader = new PackedFilesReader(path))
            {
                Assert.Equal("hello world", new StreamReader(reader.GetFile("ReadMe.TXT")).ReadToEnd());
                Assert.Throws<ArgumentException>(() => reader.GetFile("missing"));
            }
        }
    }
}
