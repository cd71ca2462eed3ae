/*
 * Answers testing-type lookups by id by passing each request straight to the question data cache
 * given at construction.
 */
using QuestionCaching;
using Testing;

namespace Services
{
    internal class SessionHost : ITestingTypeLookup
    {
        private QuestionDataCache questionCache;

        public SessionHost(QuestionDataCache cache)
        {
            questionCache = cache;
        }

        public CommunicationsClasses.Contracts.TestingTypeComm GetTestingType(int id)
        {
            return questionCache.GetTestingType(id);
        }
    }
}
