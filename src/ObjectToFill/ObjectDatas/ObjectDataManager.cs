using System.Linq;
using LanroTra.Baskets;
using LanroTra.ObjectToFill.Place;
using UnityEngine;

namespace LanroTra.ObjectToFill.ObjectDatas
{
    /// <summary>
    /// The object the player holds: picked by its type from the level's basket objects, or from the
    /// bonus objects (a bonus level's row/column pieces), it stands for the prefab that is placed.
    /// Type None leaves the hand empty.
    /// </summary>
    [CreateAssetMenu(fileName = "ObjectDataManager", menuName = "Basket/ObjectDataManager", order = 2)]
    public class ObjectDataManager : ScriptableObject
    {
        [SerializeField] private Level.ObjectDatas objectDatas;
        [SerializeField] private Level.ObjectDatas bonusObjectDatas;

        public ObjectGridDataContainer GetSelectedObjectDataGridContainer { get; private set; }

        public void SetObjectDataWithObjectType(ObjectType objectType)
        {
            GetSelectedObjectDataGridContainer = objectType == ObjectType.None ? null : objectDatas.BasketObjects.Concat(bonusObjectDatas.BasketObjects)
                .FirstOrDefault(basketObject => basketObject.ObjectType == objectType)?.ObjectGridDataContainer;
        }
    }
}
