using nsMix;
using nsOther;

namespace nsProtection
{
	public static class ProtectionThird
	{
        private static double _delay;
        private static bool _armed;

        private static bool Armed
        {
            get { return _armed; }
            set
            {
                if (_armed != value)
                {
	                _armed = value;
	                if (_armed)
	                {
		                // 180 plus up to 120 gives a delay of 180 to 300 units of application
		                // time.
		                _delay = 180 + Mix.Rnd.NextDouble()*120;
		                _startTime = Other.TimeApp;
	                }
                }
            }
        }

        private const int CountThreshold = 6;
		private static int _count;
        private static double _startTime;

        private static void SyncVersion()
        {
            Other.VersionNumber1 = Other.VersionNumber2;
        }

        private static bool IsDelayElapsed()
        {
            return _startTime + _delay < Other.TimeApp;
        }

        public static void Check()
        {
            if (Armed && IsDelayElapsed())
            {
                SyncVersion();
                Armed = false;
            }
        }

        public static void ChanegeCount()
        {
            // From the seventh event on, this sets Armed on every call. The setter ignores
            // repeats, so the start time holds while armed, but the next event after a sync arms
            // it again.
            if ((_count = _count + 1) > CountThreshold) Armed = true;
        }
	}
}
