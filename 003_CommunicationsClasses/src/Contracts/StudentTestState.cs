using CommunicationsClasses.Others;


namespace CommunicationsClasses.Contracts
{
    /// <summary>
    /// Represents state of a student test. Used to send to a client machine.
    /// </summary>
    [NetDataContract]
    public class StudentTestState
    {
        /// <summary>
        /// Controller
        /// </summary>
        public ControllerType Controller { get; set; }
        /// <summary>
        /// Information about test. Can be null
        /// </summary>
        public StudentTestInformation TestInformation { get; set; }
        /// <summary>
        /// State of network
        /// </summary>
        public ClientNetworkStatus NetworkStatus { get; set; }
        /// <summary>
        /// Equality stuff
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(StudentTestState other)
        {
            // Controller is not compared, so states that differ only in controller count as equal.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.TestInformation, TestInformation) && Equals(other.NetworkStatus, NetworkStatus);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != (typeof(StudentTestState))) return false;
            return Equals((StudentTestState)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Controller is left out of the hash as well, keeping it consistent with Equals.
                return ((TestInformation != null ? TestInformation.GetHashCode() : 0) * 397) ^ (NetworkStatus != null ? NetworkStatus.GetHashCode() : 0);
            }
        }
    }
}
