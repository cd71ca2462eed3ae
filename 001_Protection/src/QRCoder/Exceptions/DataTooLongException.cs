using System;

namespace QRCoder.Exceptions {
    public class DataTooLongException : Exception {
        public DataTooLongException(string eccLevel, string encodingMode, int maxSizeByte) : base(
            string.Format((string)Resources.ServiceStrings.azj(), eccLevel, encodingMode, maxSizeByte)) { }

        /// <summary>
        /// The azi format string receives four arguments, with version third and maxSizeByte last.
        /// </summary>
        public DataTooLongException(string eccLevel, string encodingMode, int version, int maxSizeByte) : base(
            string.Format((string)Resources.ServiceStrings.azi(), eccLevel, encodingMode, version, maxSizeByte)) { }
    }
}
