/*
 * Scriptable-object base for game states that keeps each state's serialized timing and history
 * settings and a runtime active flag. StartState marks the state active, runs the OnStateStart
 * hook, then fires the subclass's start event. StopState clears the flag and runs OnStateStop,
 * with no matching stop event.
 */
using System;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    public abstract class BaseGameState : ScriptableObject
    {
        public float DelayForNextState => delayForNextState;
        public bool IsStateActive => isStateActive;
        public bool IsAddingToHistory => isAddingToHistory;

        [SerializeField] protected float delayForNextState;
        [SerializeField] protected bool isAddingToHistory;

        /// <summary>
        /// Runtime only, so the flag is not saved into the asset and starts false.
        /// </summary>
        [NonSerialized] protected bool isStateActive;

        public void StartState()
        {
            isStateActive = true;
            OnStateStart();
            InvokeStateStartEvent();
        }

        public void StopState()
        {
            isStateActive = false;
            OnStateStop();
        }

        protected abstract void InvokeStateStartEvent();

        protected virtual void OnStateStart()
        {
        }

        protected virtual void OnStateStop()
        {
        }
    }
}
