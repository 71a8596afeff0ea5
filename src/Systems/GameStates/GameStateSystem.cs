/*
 * Runs the game's state machine over a serialized list of state assets and keeps saved counters
 * and a state history. The public actions StartGame, PauseGame, ResumeGame, WinGame and FailGame
 * update counters, call MoveToState, send events and save. MoveToState stops the current state at
 * once, then a coroutine tagged with this GameObject calls MoveToStateInstantly, which finds the
 * asset by exact type, records it in the history and starts it. Win and fail also schedule a
 * return to the initial state after one second, and a loaded level resets to the initial state
 * when history mode is on.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Save;
using MEC;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    [DefaultExecutionOrder(ExecutionOrders.SYSTEM_GAME_STATE)]
    [DisallowMultipleComponent]
    public class GameStateSystem : BaseSystem<GameStateSystem>
    {
        #region Properties
        /// <summary>
        /// States are looked up by exact runtime type; if two entries share a type, only the first
        /// is ever used.
        /// </summary>
        [SerializeField]
        private List<BaseGameState> gameStates;
        [SerializeField]
        private bool useHistoryForInitialState;

        private BaseGameState _currentGameState;
        private BaseGameState currentGameState
        {
            get
            {
                return this._currentGameState;
            }
            set
            {
                this._currentGameState = value;
            }
        }
        [SavedAs]
        private int gamesStarted;
        /// <summary>
        /// Increased once in each StartGame, before the move to playing.
        /// </summary>
        public int GamesStarted
        {
            get
            {
                return this.gamesStarted;
            }
            private set
            {
                this.gamesStarted = value;
            }
        }
        [SavedAs]
        private int gamesWon;
        /// <summary>
        /// Increased only by WinGame.
        /// </summary>
        public int GamesWon
        {
            get
            {
                return this.gamesWon;
            }
            private set
            {
                this.gamesWon = value;
            }
        }
        [SavedAs]
        private int gamesFailed;
        /// <summary>
        /// Increased only by FailGame.
        /// </summary>
        public int GamesFailed
        {
            get
            {
                return this.gamesFailed;
            }
            private set
            {
                this.gamesFailed = value;
            }
        }
        [SavedAs]
        private bool isNewUser;
        public bool IsNewUser
        {
            get
            {
                return this.isNewUser;
            }
            set
            {
                this.isNewUser = value;
            }
        }
        public BaseGameState CurrentGameState
        {
            get
            {
                return this.currentGameState;
            }
            set
            {
                this.currentGameState = value;
            }
        }
        /// <summary>
        /// These checks compare exact types, so a subclass of a state does not match, and they need
        /// a current state, which Initialize sets.
        /// </summary>
        public bool IsGameInitialState
        {
            get
            {
                return this.currentGameState.GetType() == typeof(GameInitialState);
            }
        }
        public bool IsGamePlaying
        {
            get
            {
                return this.currentGameState.GetType() == typeof(GamePlayingState);
            }
        }
        public bool IsGamePaused
        {
            get
            {
                return this.currentGameState.GetType() == typeof(GamePausedState);
            }
        }
        public bool IsGameWon
        {
            get
            {
                return this.currentGameState.GetType() == typeof(GameWonState);
            }
        }
        public bool IsGameFailed
        {
            get
            {
                return this.currentGameState.GetType() == typeof(GameFailedState);
            }
        }
        /// <summary>
        /// Saved stack of state types; TryGetGameState creates it on first use and pushes each type
        /// at most once.
        /// </summary>
        [SavedAs]
        private Stack<Type> gameStateHistory;
        public Stack<Type> GameStateHistory
        {
            get
            {
                return this.gameStateHistory;
            }
            set
            {
                this.gameStateHistory = value;
            }
        }
        #endregion

        #region Base Methods
        public override void Initialize()
        {
            base.Initialize();
            // A player who never started a game is new for this whole session.
            this.IsNewUser = this.GamesStarted == 0;

            // The state is set before event registration, so no LevelLoadedEvent can trigger a
            // move while nothing is current.
            this.InitializeState();
            this.RegisterToEvents();
        }

        public override void DeInitialize()
        {
            this.UnregisterFromEvents();

            base.DeInitialize();
        }

        private void RegisterToEvents()
        {
            EventManager.RegisterHandler<LevelLoadedEvent>(this.OnLevelLoaded);
        }

        private void UnregisterFromEvents()
        {
            EventManager.UnregisterHandler<LevelLoadedEvent>(this.OnLevelLoaded);
        }

        private void InitializeState()
        {
            // Uses the instant path because MoveToState calls StopState on the current state,
            // which is still null here.
            this.MoveToStateInstantly(typeof(GameInitialState), false);
        }

        public override void PreSave()
        {
            base.PreSave();
        }
        #endregion

        #region Event Methods
        private void OnLevelLoaded(LevelLoadedEvent levelLoadedEvent)
        {
            if (this.useHistoryForInitialState)
            {
                // Example: a history of Initial, Ready, Playing with Playing newest becomes just
                // Playing, so the move below pushes Initial again if that state adds to history.
                this.ClearHistoryExceptLastOne();

                this.MoveToState(typeof(GameInitialState));
            }
        }

        private void ClearHistoryExceptLastOne()
        {
            if (this.gameStateHistory.Count == 0 || this.gameStateHistory.Count == 1)
            {
                return;
            }

            // Peek gives the most recently pushed type, which is the only one kept.
            var lastState = this.gameStateHistory.Peek();

            this.gameStateHistory = new Stack<Type>();
            this.gameStateHistory.Push(lastState);
        }
        #endregion

        #region Game State Methods
        public void StartGame()
        {
            // Counted before the move, so GamesStarted already includes this game when
            // GameStartEvent goes out.
            this.GamesStarted++;

            // The playing state starts from MoveToState's coroutine, not inside this call; the
            // current state has already been stopped.
            this.MoveToState(typeof(GamePlayingState));
            EventManager.Send(new GameStartEvent());

            SaveSystem.Instance.SaveAll();
        }

        public void PauseGame()
        {
            // Pausing and resuming only switch states and save; no counter changes.
            this.MoveToState(typeof(GamePausedState));

            SaveSystem.Instance.SaveAll();
        }

        public void ResumeGame()
        {
            this.MoveToState(typeof(GamePlayingState));

            SaveSystem.Instance.SaveAll();
        }

        public void WinGame()
        {
            this.GamesWon++;

            float delayInSeconds = 1f;
            this.MoveToState(typeof(GameWonState));
            // Returns to the initial state one second after the won state; it runs beside the
            // pending move above, which a shared singleton tag would make it abort.
            Timing.RunCoroutine(this.MoveToStateCoroutine(delayInSeconds, typeof(GameInitialState), false), this.gameObject);

            // GameWonEvent goes out as the won state starts.
            EventManager.Send(new LevelSuccessEvent());

            // Saving last keeps the new GamesWon value in what is written.
            SaveSystem.Instance.SaveAll();
        }

        public void FailGame()
        {
            this.GamesFailed++;

            float delayInSeconds = 1f;
            // Same one-second return as WinGame.
            this.MoveToState(typeof(GameFailedState));
            Timing.RunCoroutine(this.MoveToStateCoroutine(delayInSeconds, typeof(GameInitialState), false), this.gameObject);

            // GameFailedEvent goes out as the failed state starts.
            EventManager.Send(new LevelFailedEvent());

            // Saving last keeps the new GamesFailed value in what is written.
            SaveSystem.Instance.SaveAll();
        }

        public void MoveToState(Type nextState, bool force = false)
        {
            // Stops the current state right away, even when the coroutine below is dropped or
            // nextState is already current, in which case force false leaves it stopped without
            // starting it again.
            this.currentGameState.StopState();

            float delayInSeconds = 0;
            // Abort under this GameObject's tag means that while a move is still pending here, a
            // second MoveToState starts no new coroutine; even a zero delay goes through the
            // coroutine, so the new state starts after this call returns.
            Timing.RunCoroutineSingleton(this.MoveToStateCoroutine(delayInSeconds, nextState, force), this.gameObject, SingletonBehavior.Abort);
        }

        private IEnumerator<float> MoveToStateCoroutine(float delay, Type nextState, bool force)
        {
            yield return Timing.WaitForSeconds(delay);

            this.MoveToStateInstantly(nextState, force);
        }

        private void MoveToStateInstantly(Type nextState, bool force)
        {
            // A type missing from gameStates gives null, logged by TryGetGameState, and the
            // current state then stays as it was.
            var newGameState = this.TryGetGameState(nextState);

            if (newGameState != null)
            {
                if (force == false)
                {
                    // Without force, moving to the state that is already current starts nothing;
                    // with force it is started again.
                    if (this.currentGameState != newGameState)
                    {
                        // The field is set before StartState, so code run during the start already
                        // sees the new state as current.
                        this.currentGameState = newGameState;
                        newGameState.StartState();
                    }
                }
                else
                {
                    this.currentGameState = newGameState;
                    newGameState.StartState();
                }
            }
        }

        private BaseGameState TryGetGameState(Type gameStateType)
        {
            var gameState = this.GetGameState(gameStateType);

            if (gameState != null)
            {
                BaseGameState stateScriptableObject = gameState;
                int indexOfState = this.GetGameStateIDX(gameStateType);

                if (indexOfState >= 0)
                {
                    if (this.gameStateHistory == null)
                    {
                        this.gameStateHistory = new Stack<Type>();
                    }

                    // History keeps each type once, in first-entry order, so re-entering a state
                    // does not move it to the top. Example: if Initial, Ready and Playing all add
                    // to history, a later return to Initial pushes nothing and Peek still gives
                    // Playing.
                    if ((stateScriptableObject.IsAddingToHistory == true && this.gameStateHistory.Contains(gameStateType) == false) == true)
                    {
                        this.gameStateHistory.Push(gameStateType);
                    }

                    this.LogHistory();
                }
                else
                {
                    Debug.LogError("GameStateType not found! Type: " + gameStateType.ToString());
                }

                // The history is updated here even when MoveToStateInstantly then does not start
                // the state.
                return gameState;
            }
            else
            {
                Debug.LogError("GameState not found! Type: " + gameStateType.ToString());
                return null;
            }
        }

        [Obsolete]
        private int GetGameStateIDX(Type gameStateType)
        {
            // Same test as GetGameState, giving -1 when no entry matches.
            return this.gameStates.FindIndex(x => x.GetType() == gameStateType);
        }

        private BaseGameState GetGameState(Type gameStateType)
        {
            // Find returns the first asset of exactly this type, or null when none matches.
            return this.gameStates.Find(x => x.GetType() == gameStateType);
        }
        #endregion

        #region History Methods
        /// <summary>
        /// A null or empty history is left as it is; otherwise it is replaced by a new empty stack.
        /// </summary>
        private void ResetHistory()
        {
            if (this.gameStateHistory == null)
            {
                return;
            }

            if (this.gameStateHistory.Count <= 0)
            {
                return;
            }

            this.gameStateHistory = new Stack<Type>();
        }

        private void LogHistory() // Just for debugging.
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("History: ");

            // A Stack enumerates from the newest push to the oldest.
            foreach (var item in this.gameStateHistory)
            {
                stringBuilder.Append(item.ToString());
                stringBuilder.Append(", ");
            }
        }
        #endregion
    }
}
