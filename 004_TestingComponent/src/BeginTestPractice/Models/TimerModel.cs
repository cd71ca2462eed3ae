using System;
using System.Threading;
using CommunicationsClasses.Others;
using CustomWpfControls;

namespace TestingComponent.BeginTestPractice.Models
{
    /// <summary>
    /// Session clock that counts up or down in one-second steps, driven by a thread-pool timer.
    /// </summary>
    class TimerModel : BaseModel
    {
        private const int tickPeriod = 1000;
        private Timer _threadTimer;
        private bool isIncrementTimer;

        private string header, pcName;
        private bool isTimerStart;
        private TimeSpan timerTime;
        private string testingModeText;
        private bool isTimeVisible;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public TimerModel()
        {
            // The first tick fires one second after construction and then every second; ticks are
            // ignored until Time is set.
            this._threadTimer = new Timer(this.Tick, null, tickPeriod, tickPeriod);
        }
        /// <summary>
        /// Возможный текст перед временем
        /// </summary>
        public string Header { get { return header; } set { this.header = value; this.RaisePropertyChanged("Header"); } }

        /// <summary>
        /// Имя компьютера
        /// </summary>
        public string PcName
        {
            get { return this.pcName; }
            set { this.pcName = value; this.RaisePropertyChanged("PcName"); }
        }

        public bool IsPcNumberVisible
        {
            get
            {
                // Hidden when the name is null or empty, and always hidden in the children's app.
                return !string.IsNullOrEmpty(this.PcName) && !GlobalSettings.IsChildrenApp;
            }
        }
        /// <summary>
        /// Время.
        /// </summary>
        public TimeSpan Time
        {
            get
            {
                return this.timerTime;
            }
            set
            {
                this.timerTime = value;
                // Every assignment marks the clock as running, so StopTimer must follow the last
                // set. Tick writes the field itself, so a tick never restarts a stopped clock.
                this.isTimerStart = true;
                this.RaisePropertyChanged("Time");
            }
        }
        /// <summary>
        /// Режим тестирования.
        /// </summary>
        public string TestingModeText
        {
            get { return this.testingModeText; }
            set { this.testingModeText = value; this.RaisePropertyChanged("TestingModeText"); }
        }

        public bool IsTimeVisible
        {
            get { return this.isTimeVisible; }
            set { this.isTimeVisible = value; RaisePropertyChanged("IsTimeVisible"); }
        }

        public void StartTimer(TimeSpan startTime, bool isIncremental = true)
        {
            this.Time = startTime;
            this.isIncrementTimer = isIncremental;
        }

        public void StopTimer()
        {
            this.isTimerStart = false;
        }

        /// <summary>
        /// Тик таймера (изменяет время).
        /// </summary>
        /// <param name="state">Пустой указатель.</param>
        private void Tick(object state)
        {
            // Runs on a pool thread, so PropertyChanged for Time is raised off the UI thread.
            if (!this.isTimerStart)
                return;

            // Example: counting down from 00:10:00, ten ticks give 00:09:50; the value is not held
            // at zero and can go negative.
            this.timerTime += TimeSpan.FromMilliseconds(isIncrementTimer ? tickPeriod : (-1) * tickPeriod);
            this.RaisePropertyChanged("Time");
        }
    }
}
