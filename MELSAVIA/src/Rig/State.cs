/*
 * Models a state machine in which each state holds operations to run and transitions keyed by
 * events. One static current state is shared by the whole process. EnterState switches to a state,
 * stopping and starting only the operations that differ, and RunOperations polls the current
 * state's operations and collects the events they report. Operations registered as permanent are
 * copied into states constructed afterwards, so they keep running across state changes.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig {
    public class State {
        private static readonly ILog log = LogManager.GetLogger(typeof(State));

        public readonly IList<IOperation> Operations;
        public readonly IList<Transition> Transitions;
        public readonly string Name;
        public readonly string Label;

        /// <summary>
        /// Events from the latest RunOperations call; null until it has run once.
        /// </summary>
        public static IList<Event> LastEvents;
        /// <summary>
        /// Read by the constructor, so a permanent operation reaches only the state it was added
        /// through and states built afterwards.
        /// </summary>
        public static IList<IOperation> PermanentOperations = new List<IOperation>();

        /// <summary>
        /// Starts as a placeholder with no operations, because the permanent list above is still
        /// empty at this point, so the first EnterState starts every operation of its state.
        /// </summary>
        private static State currentState = Empty;
        public static State CurrentState { get => currentState; }

        /// <summary>
        /// Builds a new instance on every read.
        /// </summary>
        public static State Empty { get => new State("empty"); }

        public override string ToString() =>
            Name + (Label == null ? "" : ", label="+Label);

        public State(string name, string label) {
            Name = name;
            Label = label;
            Operations = new List<IOperation>();
            foreach (var o in PermanentOperations)
                Operations.Add(o);
            Transitions = new List<Transition>();
        }
        public State(string name):this(name, null) { }

        public static State Create(string name) {
            return new State(name);
        }

        public static State Create(string name, string label)
        {
            return new State(name, label);
        }

        public State AddPermanentOperation(IOperation operation) {
            if(operation != null) {
                Operations.Add(operation);
                PermanentOperations.Add(operation);
            }
            return this;
        }

        public State RemovePermanentOperation(IOperation operation)
        {
            if (operation != null)
            {
                Operations.Remove(operation);
                PermanentOperations.Remove(operation);
            }
            return this;
        }

        /// <summary>
        /// Removes the permanent operations from this state only; states built earlier keep their
        /// copies, while the shared list is emptied.
        /// </summary>
        public State RemoveAllPermanentOperations()
        {
            if (PermanentOperations != null)
            {
                foreach (var o in PermanentOperations)
                {
                    Operations.Remove(o);
                }
                PermanentOperations.Clear();
            }

            return this;
        }

        public State AddOperation(IOperation operation) {
            if (operation != null) {
                Operations.Add(operation);
            }
            return this;
        }

        public State AddOperations(IList<IOperation> operations) {
            if (operations != null) {
                foreach (var o in operations) {
                    if (o != null) {
                        Operations.Add(o);
                    }
                }
            }
            return this;
        }

        public State AddTransition(Transition transition) {
            if(transition != null) {
                Transitions.Add(transition);
            }
            return this;
        }

        public State EnterState() {
            // Must run before currentState is replaced, since it compares against the old state.
            // For example, old {A,B} and new {B,C} stops A, starts C and leaves B running.
            StopAndStartOperations(currentState, this);
            currentState = this;
            Bridge.OnStateChanged(this, currentState.ToString());
            return this;
        }

        /// <summary>
        /// Calls Run on each operation of the current state in list order and keeps results other
        /// than Event.None.
        /// </summary>
        public static IList<Event> RunOperations() {
            IList<Event> events = new List<Event>();
            foreach(var op in currentState.Operations) {
                Event evnt = op.Run();
                if(evnt != Event.None) {
                    log.InfoFormat("Operation {0}.Run() returned {1}", op, evnt);
                    events.Add(evnt);
                }
                else {
                    log.DebugFormat("Operation {0}.Run() returned {1}", op, evnt);
                }
            }
            LastEvents = events;
            return events;
        }

        /// <summary>
        /// Stops every operation of the current state without changing currentState.
        /// </summary>
        public static void StopOperations() {
            foreach(var operation in currentState.Operations) {
                log.DebugFormat("stopping {0}", operation);
                operation.Stop();
            }
        }

        /// <summary>
        /// Uses Contains to decide membership, so operations in both states are neither stopped nor
        /// restarted; all stops happen before any start.
        /// </summary>
        private static void StopAndStartOperations(State previousState, State newState) {
            foreach (var a in previousState.Operations) {
                if (!newState.Operations.Contains(a)) {
                    log.DebugFormat("stopping {0}", a);
                    a.Stop();
                }
            }
            log.WarnFormat("---------------( {0} )---------------", newState);
            foreach (var a in newState.Operations) {
                if (!previousState.Operations.Contains(a)) {
                    log.DebugFormat("starting {0}", a);
                    a.Start();
                }
            }
        }
    }

    /// <summary>
    /// Pairs an event with a target; each constructor sets exactly one of NextState and
    /// NextStateLabel and leaves the other null.
    /// </summary>
    public class Transition {
        public Event Evnt;
        public State NextState;
        public string NextStateLabel;
        
        public Transition(Event evnt, State nextState) {
            Evnt = evnt;
            NextState = nextState;
            NextStateLabel = null;
        }

        public Transition(Event evnt, string nextStateLabel) {
            Evnt = evnt;
            NextState = null;
            NextStateLabel = nextStateLabel;
        }
    }
}
