using QuestionCaching;
using Testing;

namespace Services
{
    internal class SessionHost : ITestingTypeLookup
    {
        private QuestionDataCache questionCache;

        /// <summary>
        /// GroupSession passes the cache returned by QuestionDataCache.GetInstance() here.
        /// </summary>
        public SessionHost(QuestionDataCache placement)
        {
            questionCache = placement;
        }

        public CommunicationsClasses.Contracts.TestingTypeComm GetTestingType(int clientNum)
        {
            return questionCache.GetTestingType(clientNum);
        }
    }
}
