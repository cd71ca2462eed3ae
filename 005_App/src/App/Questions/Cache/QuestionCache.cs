/*
 * Loads the questions, their answers, their PDD items and the per-category group and position maps
 * from the database into memory once, then serves them from memory. Load runs four queries in a
 * fixed order under a lock. Questions are read first because answers and PDD items are attached by
 * QuestionId to question objects that already exist. A manual-reset event marks a finished load,
 * so later calls see it set and return at once. GetQuestion and GetCategoryMaps each trigger Load
 * on first use. The nested Helpers class wraps each reader access, cast and field assignment in a
 * static method that takes object arguments.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading;
using CommunicationsClasses.Contracts;

namespace App.Questions.Cache
{
	public class QuestionCache
	{
		/// <summary>
		/// ExecuteQuery's result is cast to DbDataReader by the helpers.
		/// </summary>
		private readonly Data.IDatabaseReader database;

		/// <summary>
		/// Answers and PDD items are appended to these question instances during Load.
		/// </summary>
		private readonly CommunicationsClasses.SerializableDictionary<int, QuestionComm> questions =
			new CommunicationsClasses.SerializableDictionary<int, QuestionComm>();

		/// <summary>
		/// Maps category to group id to question ids, in ascending Position order because of the
		/// query's ORDER BY.
		/// </summary>
		private readonly CommunicationsClasses.SerializableDictionary<int, CommunicationsClasses.SerializableDictionary<int, List<int>>> questionGroups =
			new CommunicationsClasses.SerializableDictionary<int, CommunicationsClasses.SerializableDictionary<int, List<int>>>();

		private readonly CommunicationsClasses.SerializableDictionary<int, CommunicationsClasses.SerializableDictionary<int, int>> questionOrders =
			new CommunicationsClasses.SerializableDictionary<int, CommunicationsClasses.SerializableDictionary<int, int>>();

		/// <summary>
		/// Also the lock object that makes Load run one caller at a time.
		/// </summary>
		private HashSet<int> loadedIds = new HashSet<int>();
		/// <summary>
		/// Stays set once signalled, so every later WaitOne(0) check sees the cache as loaded.
		/// </summary>
		private ManualResetEvent loadedEvent = new ManualResetEvent(false);

		public QuestionCache(Data.IDatabaseReader database)
		{
			this.database = database;
		}

		/// <summary>
		/// Reads questions, answers, PDD items and the group and order maps once, then sets
		/// loadedEvent.
		/// </summary>
		private void Load()
		{
			lock (loadedIds)
			{
				// This check does not block. A thread that waited on the lock while another thread
				// loaded finds the event set and skips the reload.
				if (loadedEvent.WaitOne(0))
				{
					return;
				}
				var reader = database.ExecuteQuery("SELECT * FROM Question", null);
				while (Helpers.ReadNextRow(reader))
				{
					var question = new QuestionComm();
					// Convert.ToInt32 throws on a DBNull column, so id, groupId and Category must
					// be non-null. NULL text columns become empty strings through ToString.
					Helpers.SetRecordId(question, Convert.ToInt32(Helpers.GetKeyColumn(reader, "id")));
					Helpers.SetQuestionText(question, Helpers.ToDisplayText(Helpers.GetColumn(reader, "text")));
					Helpers.SetQuestionFileName(question, Helpers.ToFileNameText(Helpers.GetFileColumn(reader, "fileName")));
					Helpers.SetQuestionGroupId(question, Convert.ToInt32(Helpers.GetGroupColumn(reader, "groupId")));
					Helpers.SetQuestionComment(question, Helpers.ToRawText(Helpers.GetCommentColumn(reader, "Comment")));
					Helpers.SetQuestionCategory(question, Convert.ToInt32(Helpers.GetColumn(reader, "Category")));
					questions[question.id] = question;
					loadedIds.Add(question.id);
				}
				Helpers.DisposeReader(reader);

				// Ordering by QuestionId and then SortOrder puts each question's answers list in
				// sort order.
				reader = database.ExecuteQuery("SELECT * FROM Answer ORDER BY QuestionId, SortOrder", null);
				while (Helpers.AdvanceReader(reader))
				{
					var answer = new AnswerComm();
					Helpers.SetRecordKey(answer, Convert.ToInt32(Helpers.GetAnswerColumn(reader, "id")));
					Helpers.SetAnswerQuestionId(answer, Convert.ToInt32(Helpers.GetAnswerColumn(reader, "QuestionId")));
					Helpers.SetAnswerText(answer, Helpers.ToSafeText(Helpers.GetAnswerTextColumn(reader, "Text")));
					Helpers.SetAnswerSortOrder(answer, Convert.ToInt32(Helpers.GetOrderColumn(reader, "SortOrder")));
					// Any nonzero IsTrue value counts as correct.
					Helpers.SetAnswerIsTrue(answer, Convert.ToInt32(Helpers.GetFlagColumn(reader, "IsTrue")) != 0);
					// Answers are matched to questions by QuestionId, not by row order, so the
					// question must already be in the map.
					questions[answer.QuestionId].answers.Add(answer);
				}
				Helpers.DisposeResource(reader);

				reader = database.ExecuteQuery("SELECT * FROM PddItem ORDER BY QuestionId, ItemSortOrder", null);
				while (Helpers.ReadNextResult(reader))
				{
					// ItemSortOrder is passed as text and is not converted to an int.
					questions[Convert.ToInt32(Helpers.GetExtraColumn(reader, "QuestionId"))].PddItems.Add(new PddItem(
						Helpers.ToCleanText(Helpers.GetNameColumn(reader, "Number")), Helpers.ToCleanText(Helpers.GetLabelColumn(reader, "UrlName")),
						Convert.ToInt32(Helpers.GetFlagColumn(reader, "IsBasic")) != 0, Helpers.ToTrimmedText(Helpers.GetTitleColumn(reader, "ItemSortOrder"))));
				}
				Helpers.CloseResource(reader);

				// Columns are read by index: 0 Category, 1 GroupId, 2 QuestionId, 3 Position.
				reader = database.ExecuteQuery("SELECT Category, GroupId, QuestionId, Position FROM QuestionOrder ORDER BY Category, Position", null);
				while (Helpers.ReadNextRow(reader))
				{
					int category = Convert.ToInt32(Helpers.GetValueAtIndex(reader, 0));
					int group = Convert.ToInt32(Helpers.GetValueAtSlot(reader, 1));
					int questionId = Convert.ToInt32(Helpers.GetValueAtPosition(reader, 2));
					// Both inner maps for a category are created together, so questionOrders has
					// an entry for every category that questionGroups has.
					if (!questionGroups.ContainsKey(category))
					{
						questionGroups[category] = new CommunicationsClasses.SerializableDictionary<int, List<int>>();
						questionOrders[category] = new CommunicationsClasses.SerializableDictionary<int, int>();
					}
					if (!questionGroups[category].ContainsKey(group))
					{
						questionGroups[category][group] = new List<int>();
					}
					// Example: rows (1, 5, 10, 1) and (1, 5, 11, 2) give questionGroups[1][5] =
					// [10, 11] and questionOrders[1] = {10: 1, 11: 2}. A question listed twice in
					// one category is added to its group twice but keeps only the last position.
					questionGroups[category][group].Add(questionId);
					questionOrders[category][questionId] = Convert.ToInt32(Helpers.GetValueAtOffset(reader, 3));
				}
				Helpers.DisposeReader(reader);
				// The event is signalled only after all four reads. If a query throws, it stays
				// unset and the next call runs Load again.
				Helpers.SignalEvent(loadedEvent);
			}
		}

		public QuestionComm GetQuestion(int id)
		{
			Load();
			// Load either signals the event before returning or throws, so this wait returns at
			// once.
			Helpers.WaitForSignal(loadedEvent);
			return questions[id];
		}

		/// <summary>
		/// Category to (question id to its position in the category).
		/// </summary>
		public CommunicationsClasses.SerializableDictionary<int, CommunicationsClasses.SerializableDictionary<int, int>> GetCategoryMaps()
		{
			// Returns the internal map itself, not a copy, so changes made by one caller are seen
			// by every caller.
			Load();
			return questionOrders;
		}

		#region Nested type: Helpers
		/// <summary>
		/// Each helper casts its object arguments to a reader, wait handle or contract type and
		/// does one indexer read, ToString, Read, Dispose or field assignment. An argument of the
		/// wrong type throws InvalidCastException.
		/// </summary>
		internal class Helpers
		{
			public Helpers() {}

			/// <summary>
			/// Blocks with no timeout until the handle is signalled.
			/// </summary>
			internal static bool WaitForSignal(object handle)
			{
				return ((WaitHandle)handle).WaitOne();
			}

			/// <summary>
			/// Set on a ManualResetEvent releases all waiters and leaves the event signalled.
			/// </summary>
			internal static bool SignalEvent(object handle)
			{
				return ((EventWaitHandle)handle).Set();
			}

			/// <summary>
			/// This overload spreads args across the placeholders. The single-object overload fills
			/// only {0}.
			/// </summary>
			internal static string FormatText(string format, object[] args)
			{
				return string.Format(format, args);
			}

			internal static object GetColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			internal static object GetNameColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			internal static object GetLabelColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			internal static object GetTitleColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			/// <summary>
			/// SetRecordId and SetRecordKey both write the shared id field of DBObjectComm, once
			/// for questions and once for answers.
			/// </summary>
			internal static void SetRecordId(object record, int id)
			{
				((DBObjectComm)record).id = id;
			}

			internal static object GetKeyColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			/// <summary>
			/// ToString on a DBNull value gives an empty string, not null.
			/// </summary>
			internal static string ToDisplayText(object value)
			{
				return value.ToString();
			}

			internal static void SetQuestionText(object question, string text)
			{
				((QuestionComm)question).text = text;
			}

			internal static object GetFileColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			internal static string ToFileNameText(object value)
			{
				return value.ToString();
			}

			internal static void SetQuestionFileName(object question, string fileName)
			{
				((QuestionComm)question).fileName = fileName;
			}

			internal static void SetQuestionGroupId(object question, int groupId)
			{
				((QuestionComm)question).groupId = groupId;
			}

			internal static object GetGroupColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			internal static string ToRawText(object value)
			{
				return value.ToString();
			}

			internal static void SetQuestionComment(object question, string comment)
			{
				((QuestionComm)question).Comment = comment;
			}

			internal static void SetQuestionCategory(object question, int category)
			{
				((QuestionComm)question).Category = category;
			}

			/// <summary>
			/// Moves to the next row and returns false once the rows run out.
			/// </summary>
			internal static bool ReadNextRow(object reader)
			{
				return ((DbDataReader)reader).Read();
			}

			/// <summary>
			/// DisposeReader, DisposeResource and CloseResource each only call Dispose.
			/// </summary>
			internal static void DisposeReader(object resource)
			{
				((IDisposable)resource).Dispose();
			}

			internal static object GetCommentColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			/// <summary>
			/// Reads by ordinal. GetValueAtSlot, GetValueAtPosition and GetValueAtOffset do the
			/// same.
			/// </summary>
			internal static object GetValueAtIndex(object reader, int index)
			{
				return ((DbDataReader)reader)[index];
			}

			internal static string ToSafeText(object value)
			{
				return value.ToString();
			}

			internal static object GetValueAtSlot(object reader, int index)
			{
				return ((DbDataReader)reader)[index];
			}

			internal static string ToCleanText(object value)
			{
				return value.ToString();
			}

			internal static object GetValueAtPosition(object reader, int index)
			{
				return ((DbDataReader)reader)[index];
			}

			internal static object GetValueAtOffset(object reader, int index)
			{
				return ((DbDataReader)reader)[index];
			}

			internal static string ToTrimmedText(object value)
			{
				return value.ToString();
			}

			internal static bool AdvanceReader(object reader)
			{
				return ((DbDataReader)reader).Read();
			}

			internal static void DisposeResource(object resource)
			{
				((IDisposable)resource).Dispose();
			}

			internal static object GetAnswerColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			internal static object GetOrderColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			internal static void SetRecordKey(object record, int id)
			{
				((DBObjectComm)record).id = id;
			}

			internal static void SetAnswerQuestionId(object answer, int questionId)
			{
				((AnswerComm)answer).QuestionId = questionId;
			}

			internal static object GetAnswerTextColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			internal static void SetAnswerText(object answer, string text)
			{
				((AnswerComm)answer).Text = text;
			}

			internal static object GetFlagColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			internal static void SetAnswerSortOrder(object answer, int sortOrder)
			{
				((AnswerComm)answer).SortOrder = sortOrder;
			}

			internal static object GetExtraColumn(object reader, string column)
			{
				return ((DbDataReader)reader)[column];
			}

			internal static void SetAnswerIsTrue(object answer, bool isTrue)
			{
				((AnswerComm)answer).IsTrue = isTrue;
			}

			internal static bool GetAnswerIsTrue(object answer)
			{
				return ((AnswerComm)answer).IsTrue;
			}

			internal static string GetQuestionComment(object question)
			{
				return ((QuestionComm)question).Comment;
			}

			internal static string GetAnswerText(object answer)
			{
				return ((AnswerComm)answer).Text;
			}

			internal static string FormatText(string format, object arg)
			{
				return string.Format(format, arg);
			}

			/// <summary>
			/// string.Insert throws ArgumentOutOfRangeException when index is negative or past the
			/// end of the text.
			/// </summary>
			internal static string InsertText(object text, int index, string value)
			{
				return ((string)text).Insert(index, value);
			}

			/// <summary>
			/// Writes the same field as SetQuestionComment.
			/// </summary>
			internal static void AssignQuestionComment(object question, string comment)
			{
				((QuestionComm)question).Comment = comment;
			}

			internal static bool ReadNextResult(object reader)
			{
				return ((DbDataReader)reader).Read();
			}

			internal static void CloseResource(object resource)
			{
				((IDisposable)resource).Dispose();
			}
		}
		#endregion
	}
}
