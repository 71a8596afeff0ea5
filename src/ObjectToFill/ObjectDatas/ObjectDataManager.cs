using LanroTra.Baskets;
using LanroTra.ObjectToFill.Place;
using UnityEngine;

namespace LanroTra.ObjectToFill.ObjectDatas
{
    /// <summary>
    /// The object the player holds: picked by its type from the level's basket objects, it stands
    /// for the prefab that is placed. Type None leaves the hand empty.
    /// </summary>
    [CreateAssetMenu(fileName = "ObjectDataManager", menuName = "Basket/ObjectDataManager", order = 2)]
    public class ObjectDataManager : ScriptableObject
    {
        [SerializeField] private Level.ObjectDatas objectDatas;

        public ObjectGridDataContainer GetSelectedObjectDataGridContainer { get; private set; }

        public void SetObjectDataWithObjectType(ObjectType objectType)
        {
            GetSelectedObjectDataGridContainer = objectType == ObjectType.None ? null : objectDatas.BasketObjects
                .Find(basketObject => basketObject.ObjectType == objectType)?.ObjectGridDataContainer;
        }
    }
}
