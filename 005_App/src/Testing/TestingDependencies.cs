using System.Collections.Generic;

using CommunicationsClasses.Contracts;

namespace Testing
{
    interface ITestingTypeLookup
    {
        /// <summary>
        /// Keyed by testing type id; this contract is internal, like the other unmodified ones here.
        /// </summary>
        TestingTypeComm GetTestingType(int id);
    }
}

namespace Identifiers
{
    interface IIdentifierSource
    {
        List<int> GetIdentifiers();
    }
}
