using System;

namespace nsProtection
{
    public partial class ProtectionSecond
    {
        private static int _count = 0;
        private static int _threshold = 0;
        private static float _currentLength = 0;
        private static float _targetLength = 0;
        private static bool _armed = false;

        /// <summary>
        /// Reaching true resets the counters and draws a new threshold; setting the current value
        /// again does nothing, so a running count is never cleared.
        /// </summary>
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
                        // The upper bound is exclusive, so the threshold is 2, 3 or 4.
                        Threshold = _random.Next(2, 5);
                        Count = 0;
                        CurrentLength = 0;
                        TargetLength = 0;
                    }
                }
            }
        }

        private static int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        private static int Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }

        public static void ChanegeCount(float aLength)
        {
            Count = Count + 1;
            // Each event draws a new target in [0, aLength), e.g. 0.25 * 40 gives 10.
            TargetLength = (float) _random.NextDouble()*aLength;
        }

        public static void Check(float aLength)
        {
            CurrentLength = aLength;
            // Disarming after the job makes it run once; nothing shown here arms it again.
            if (Armed && _isDue()) { _runJob(); Armed = false; }
        }

        private static float CurrentLength
        {
            get { return _currentLength; }
            set { _currentLength = value; }
        }

        private static float TargetLength
        {
            get { return _targetLength; }
            set { _targetLength = value; }
        }

        private static string _auxText = string.Empty;
        private static readonly string _protectionValue = string.Empty;
        private static readonly Random _random = new Random();
        private static readonly CheckHandler _isDue;
        private static readonly JobHandler _runJob;

        private static bool IsDue()
        {
            // Above the threshold the job is due at once. At exactly the threshold it waits until
            // the current length reaches the drawn target.
            return Count > Threshold || Count == Threshold && CurrentLength >= TargetLength;
        }

        private static bool ToFlag(int a)
        {
            return Convert.ToBoolean(a % a);
        }

        static ProtectionSecond()
        {
            // The delegates must be set before anything calls Check. Setting Armed here draws the
            // first threshold.
            _isDue = IsDue;
            _runJob = gg;
            Armed = true;
            _protectionValue = GetProtectionValue();
        }

        private static string GetProtectionValue()
        {
            return Protection.c();
        }

        private delegate bool CheckHandler();
        private delegate void JobHandler();
    }
}
