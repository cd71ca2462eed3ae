/*
 * Builds connection strings for two SQL Server Compact databases, opens both, and then creates a
 * theme catalog, a question cache and a ticket reader, each handed this instance so it can read
 * through these connections. The entry assembly's name chooses where the strings come from. For
 * all but two names, they are assembled from the data folder, the results database name and byte
 * arrays passed through DecryptBytes. For those two names, they are read from a configuration
 * section. The constructor is private, so instances come only from inside the class. Dispose
 * releases both connections.
 */
#pragma warning disable 1591

namespace QuestionCaching
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Configuration;
	using System.Data.SqlServerCe;
	using System.Diagnostics;
	using System.Reflection;
	using System.Text;
	using CommunicationsClasses.Contracts;
	using CommunicationsClasses.Others;
	using ThemeData;
	using TestEngine.DataAccess;
	using App.Questions.Cache;
	using Data;

	/// <summary>
	/// Реализует синглтон-хранилище, инкапсулирующее создание и обслуживание различного рода соединений с бд и
	/// определяющее их контекст использования в пределах приложения
	/// </summary>
	public partial class QuestionDataCache : IDisposable, IDatabaseReader
	{
		#region  Состояние
		/// <summary>
		/// Opened from cs2. In the first branch cs2 points at the results database in the data
		/// folder.
		/// </summary>
		private readonly SqlCeConnection localConnection;

		private readonly SqlCeConnection externalConnection;

		private readonly object syncRoot;
		/// <summary>
		/// хранит в себе ссылку на единственный в приложении
		/// экземпляр класса QuestionDataCache (синглтона)
		/// </summary>
		private static QuestionDataCache instance;
		private Directories directories;
		private ThemeCatalog themeCatalog;
		private CatTicketReader catTicketReader;
		private QuestionCache questionsCache;
		private List<SubjectComm> subjects;

		/// <summary>
		/// Создает объект соединения с бд и вшитыми ссылками на методы,
		/// реализующие функциональность бд.
		/// </summary>
		private QuestionDataCache()
		{
			this.syncRoot = new object();
			Stopwatch sw = Stopwatch.StartNew();
			Log.WriteInfo(StringResources.DecodeStringAt15254Len38());

			String cs = "";
			String cs2 = "";
			// Computed once and used in both connection strings: in cs2 only in the first branch,
			// and in cs on every path at the later reassignment.
			String sqlCePersist = Encoding.ASCII.GetString(DecryptBytes(new Byte[] { 0xCB, 0x7B, 0x81, 0x65, 0x6D, 0xFC, 0x01, 0x5B, 0xE1, 0x02, 0xE5, 0x9D }));
			if (Assembly.GetEntryAssembly().GetName().Name != StringResources.DecodeStringAt14372Len14() && Assembly.GetEntryAssembly().GetName().Name != StringResources.DecodeStringAt14028Len28())
			{
				List<Byte> decr = new List<Byte>() { 0x85, 0x36, 0x4A, 0xFA, 0x1B, 0x47, 0xF1, 0x49, 0xAB,                        0xD9, 0x70, 0xF0, 0x8C, 0x71, 0x9B, 0x2C, 0x43, 0xE2, 0x21, 0x51, 0xE0, 0x44, 0xF3, 0x9A,                        0x09, 0x89, 0xD4, 0x72, 0x8A, 0x34, 0x27, 0xCE };
				cs2 = StringResources.DecodeStringAt6Len2() + sqlCePersist + GlobalSettings.GetDataFolder() + StringResources.DecodeStringAt12344Len2() +																		GlobalSettings.GetResultsDbName();
				// Two bytes computed from the list's first two bytes are placed in front of it
				// before decoding. The Byte cast keeps only the low eight bits, so 0xF0 + 0x56 =
				// 0x146 becomes 0x46. The inserted array is built before InsertRange runs, so
				// decr[1] is still the original second byte.
				decr.InsertRange(0, new Byte[] { (Byte)(decr[0] + 0x56), (Byte)(decr[1] + 0x44) });
				cs = GlobalSettings.GetDataFolder() + StringResources.DecodeStringAt12344Len2() +
					Encoding.ASCII.GetString(
						DecryptBytes(decr.ToArray())) + StringResources.DecodeStringAt4044Len10() +
					Encoding.ASCII.GetString(DecryptBytes(new Byte[] { 0xEA, 0x51, 0xC8, 0x6E, 0x0E, 0xA0, 0x59, 0x19, 0xBB })) +
					Encoding.ASCII.GetString(DecryptBytes(new Byte[] { 0x83, 0x4A, 0xB5, 0x68, 0x6A, 0xF6, 0x07, 0x5D, 0xF1, 0x3A }));
			}
			else
			{
				NameValueCollection appConfig;
				if ((appConfig = ConfigurationManager.GetSection(StringResources.DecodeStringAt14286Len16()) as NameValueCollection) != null)
				{
					// The inner assignment to cs is overwritten at once by ResolveConfigPath's
					// result.
					cs = ResolveConfigPath(cs = appConfig[StringResources.DecodeStringAt11136Len12()]);
					cs2 = ResolveConfigPath(appConfig[StringResources.DecodeStringAt11036Len8()]);
				}
				else
				{
					// With no section, cs and cs2 stay empty, and the connections below are still
					// created from them.
					Log.WriteWarning(StringResources.DecodeStringAt10918Len50());
				}
			}

			localConnection = new SqlCeConnection(cs2);
			// On both paths cs gets the prefix, sqlCePersist and a substring replacement, whereas
			// cs2 from configuration is used exactly as resolved.
			cs = StringResources.DecodeStringAt56Len2() + sqlCePersist + cs.Replace(StringResources.DecodeStringAt4052Len4(), StringResources.DecodeStringAt8330Len6());
			externalConnection = new SqlCeConnection(cs);

			localConnection.Open();
			try
			{
				externalConnection.Open();

				// The three readers are built only after both connections have opened.
				this.themeCatalog = new ThemeCatalog(this);
				this.QuestionsCache = new QuestionCache(this);
				this.catTicketReader = new CatTicketReader(this);
			}
			catch
			{
				// No instance is made, so nothing else would close the connections.
				localConnection.Dispose();
				externalConnection.Dispose();
				// A bare throw passes the original exception on to the caller unchanged.
				throw;
			}
			sw.Stop();
			// Logs the elapsed time of the whole setup.
			Log.WriteInfo(StringResources.DecodeStringAt8084Len44(), sw.Elapsed);
		}
		#endregion

		public QuestionCache QuestionsCache
		{
			get
			{
				return questionsCache;
			}

			private set
			{
				questionsCache = value;
			}
		}

		#region Освобождение ресурсов, связанных с бд
		public void Dispose()
		{
			// Public entry point that delegates to the static overload below.
			Dispose(this);
		}

		private static void Dispose(QuestionDataCache database)
		{
			if (database.localConnection != null)
			{
				database.localConnection.Dispose();
			}

			if (database.externalConnection != null)
			{
				database.externalConnection.Dispose();
			}

			// Called once both connections have been disposed.
			GC.SuppressFinalize(database);
			Log.WriteInfo(StringResources.DecodeStringAt17970Len44());
		}
		#endregion
	}
}

#pragma warning restore 1591
