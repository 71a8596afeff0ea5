/*
 * Contract for pool controllers, exposing a single DespawnAll call.
 */
namespace LanroTra.Systems.InGamePoolSystem {
    public interface IDespawnablePoolController {
        #region Functions

        public void DespawnAll();
        #endregion
    }
}
