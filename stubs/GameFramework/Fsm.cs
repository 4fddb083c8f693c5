// Replacement of the game framework's finite state machines and procedures (GameFramework.Fsm, .Procedure).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameFramework.Fsm
{
    public abstract class FsmBase
    {
        internal bool Destroyed { get; set; }

        internal abstract void Update(float elapseSeconds, float realElapseSeconds);

        internal abstract void Shutdown();
    }

    public interface IFsm<T> where T : class
    {
        T Owner { get; }

        void Start<TState>() where TState : FsmState<T>;

        TData GetData<TData>(string name) where TData : Variable;

        void SetData<TData>(string name, TData data) where TData : Variable;
    }

    public abstract class FsmState<T> where T : class
    {
        protected internal virtual void OnInit(IFsm<T> fsm)
        {
        }

        protected internal virtual void OnEnter(IFsm<T> fsm)
        {
        }

        protected internal virtual void OnUpdate(IFsm<T> fsm, float elapseSeconds, float realElapseSeconds)
        {
        }

        protected internal virtual void OnLeave(IFsm<T> fsm, bool isShutdown)
        {
        }

        protected void ChangeState<TState>(IFsm<T> fsm) where TState : FsmState<T>
        {
            ((Fsm<T>)fsm).Enter(typeof(TState));
        }
    }

    internal sealed class Fsm<T> : FsmBase, IFsm<T> where T : class
    {
        private readonly FsmState<T>[] m_States;
        private readonly Dictionary<string, Variable> m_Data = new Dictionary<string, Variable>();
        private FsmState<T> m_Current;

        public Fsm(T owner, FsmState<T>[] states)
        {
            Owner = owner;
            m_States = states;
            foreach (FsmState<T> state in states)
            {
                state.OnInit(this);
            }
        }

        public T Owner { get; }

        public void Start<TState>() where TState : FsmState<T>
        {
            // Start also works on a running machine, leaving the current state first; the
            // framework throws when the FSM is already running.
            Enter(typeof(TState));
        }

        public TData GetData<TData>(string name) where TData : Variable
        {
            return m_Data.TryGetValue(name, out Variable v) ? (TData)v : null;
        }

        public void SetData<TData>(string name, TData data) where TData : Variable
        {
            m_Data[name] = data;
        }

        internal void Enter(Type stateType)
        {
            m_Current?.OnLeave(this, false);
            // The first state assignable to the type is chosen, so a base type matches a subclass;
            // the framework looks states up by exact type.
            m_Current = m_States.First(stateType.IsInstanceOfType);
            m_Current.OnEnter(this);
        }

        internal override void Update(float elapseSeconds, float realElapseSeconds)
        {
            m_Current?.OnUpdate(this, elapseSeconds, realElapseSeconds);
        }

        internal override void Shutdown()
        {
            m_Current?.OnLeave(this, true);
            Destroyed = true;
        }
    }
}

namespace GameFramework.Procedure
{
    public interface IProcedureManager
    {
    }

    public abstract class ProcedureBase : Fsm.FsmState<IProcedureManager>
    {
    }
}
