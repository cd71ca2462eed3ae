using System.Collections.Generic;

using CommunicationsClasses.Contracts;

namespace Testing
{
    interface ITestingTypeLookup
    {
        /// <summary>
        /// Keyed by client number; this contract is internal, like the other unmodified ones here.
        /// </summary>
        TestingTypeComm GetTestingType(int clientNum);
    }
}

namespace Identifiers
{
    interface IIdentifierSource
    {
        List<int> GetIdentifiers();
    }
}
