using System.Collections.Generic;

namespace LanroTra.Systems.InGamePoolSystem
{
    public class GamePlayPoolSystem : BaseSystem<GamePlayPoolSystem>
    {
        private Dictionary<object, IDespawnablePoolController> poolSystemDictionary =
            new Dictionary<object, IDespawnablePoolController>();

        public void AddToPool(IDespawnablePoolController poolManagerInstance)
        {
            poolSystemDictionary.Add(poolManagerInstance.GetType(), poolManagerInstance);
        }

        public T GetPoolManager<T>()
        {
            return ((T)poolSystemDictionary[typeof(T)]);
        }

        public void RemoveFromPool(object poolManagerInstance)
        {
            if (poolSystemDictionary.ContainsKey(poolManagerInstance.GetType()) == false)
                return;

            poolSystemDictionary.Remove(poolManagerInstance.GetType());
        }
        
        public void DespawnAll()
        {
            foreach (var poolController in poolSystemDictionary)
            {
                ((IDespawnablePoolController)poolController.Value).DespawnAll();
            }
        }
    }
}
