using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Tools;
using CommunicationsClasses.Others;
using System.Data.Common;

namespace TestingTypes
{
    public class TestingTypeLoader
    {
        /// <summary>
        /// Holds no state; the constructor does nothing.
        /// </summary>
        public TestingTypeLoader()
        {
        }
    }
}
