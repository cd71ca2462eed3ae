using System.Collections.Generic;
using System.Threading;
using CommunicationsClasses.Contracts;
using TestingComponent.Controllers;

namespace Program.Tests.App
{
    /// <summary>Stands where the screens' mediator stands: keeps every state it is given.</summary>
    class StateRecorder : IStateUpdater
    {
        public readonly List<KeyValuePair<StudentTestState, ControllerType>> States = new List<KeyValuePair<StudentTestState, ControllerType>>();

        public void RaiseUpdateTestState(StudentTestState state, ControllerType controller)
        {
            lock (States)
            {
                States.Add(new KeyValuePair<StudentTestState, ControllerType>(state, controller));
                Monitor.PulseAll(States);
            }
        }

        /// <summary>Waits for the next state that matches, up to 15 seconds.</summary>
        public KeyValuePair<StudentTestState, ControllerType> WaitFor(System.Func<StudentTestState, bool> match)
        {
            lock (States)
            {
                int seen = States.Count;
                while (true)
                {
                    if (!Monitor.Wait(States, 15000))
                        return default(KeyValuePair<StudentTestState, ControllerType>);
                    for (; seen < States.Count; seen++)
                        if (match(States[seen].Key))
                            return States[seen];
                }
            }
        }

        public StudentTestState Last
        {
            get { lock (States) return States[States.Count - 1].Key; }
        }
    }
}
