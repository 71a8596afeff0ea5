using System;


namespace LanroTra.Systems.Levels
{
    public interface ILevel
    {
        #region Properties

        /// <summary>
        /// Gives a System.Type rather than an instance of the controller.
        /// </summary>
        public Type LevelControllerType { get; }
        public string ID { get; set; }
        public int Index { get; }

        /// <summary>
        /// The level's data of the given kind, when the id is this level's.
        /// </summary>
        public T GetData<T>(string levelId) where T : class, new();

        #endregion
    }
}
