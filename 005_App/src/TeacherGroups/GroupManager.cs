namespace TeacherGroups
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using StudentTesting;

    using CommunicationsClasses;
    using CommunicationsClasses.Contracts;

    using XmlStorage;

    using Groups;

    using Configuration;

    using App.Questions.Cache;
    using QuestionCaching;
    using Resources2;
    using Startup;
    using Storage;
    using TeacherGroups2;
    using TestEngine.StateMapping;

    using Log = CommunicationsClasses.Others.Log;

    public class GroupManager
    {
        #region Fields

        private readonly Dictionary<TeacherComm, TeacherGroupStudents> teacherGroups;

        private readonly List<GroupSession> groupSessions;

        private readonly object syncRoot;

        private IStreamProvider streamProvider;

        private TicketStateMapper ticketStateMapper;

        #endregion

        #region Constructors

        public GroupManager()
        {
            syncRoot = new object();
            groupSessions = new List<GroupSession>();
            teacherGroups = new Dictionary<TeacherComm, TeacherGroupStudents>();
            // The mapper uses the instance returned by QuestionDataCache.GetInstance().
            ticketStateMapper = new TicketStateMapper(QuestionDataCache.GetInstance());
            // Every manager starts with one session built with -5000 and two null arguments.
            groupSessions.Add(new GroupSession(-5000, null, null));
            try
            {
                // With no resources file path configured, the startup object supplies streams;
                // otherwise the packed file at that path does.
                if (string.IsNullOrEmpty(ConfigHelper.GetResourcesFilePath()))
                {
                    streamProvider = new AppStartup();
                }
                else
                {
                    streamProvider = new PackedFileSource(ConfigHelper.GetResourcesFilePath());
                }
            }
            catch (Exception)
            {
                Log.WriteVerbose(StringResources.DecodeStringAt6614Len60(), new object[0]);
                Log.WriteWarning(string.Concat(StringResources.DecodeStringAt8236Len94(), ConfigHelper.GetResourcesFilePath()));
            }
        }

        #endregion
    }
}
