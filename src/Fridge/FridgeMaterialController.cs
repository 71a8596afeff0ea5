/*
 * Repaints the fridge base and both doors whenever a level loads or a fridge skin change event
 * arrives. A remote-config flag picks the source. With the skin shop off, a shared common material
 * is loaded from Resources. Otherwise the first material of the inventory's current fridge skin is
 * used.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Inventory;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.UI.Shop.Events;
using UnityEngine;

namespace LanroTra.Fridge
{
	public class FridgeMaterialController : MonoBehaviour
	{
		private InventorySystem _inventorySystem;
		private InventorySystem inventorySystem => _inventorySystem ??= InventorySystem.Instance;
		[SerializeField] private MeshRenderer baseMeshRenderer;
		[SerializeField] private MeshRenderer door1MeshRenderer;
		[SerializeField] private MeshRenderer door2MeshRenderer;

		private RemoteConfigurationSystem _remoteConfigurationSystem;
		private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ??= RemoteConfigurationSystem.Instance;
		private bool IsSkinShopActive => remoteConfigurationSystem.GetBool(RemoteConfigKeys.IsSkinShopActive);

		private void OnEnable()
		{
			EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
			EventManager.RegisterHandler<FridgeSkinChangeEvent>(OnFridgeChange);
		}

		private void OnDisable()
		{
			EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
			EventManager.UnregisterHandler<FridgeSkinChangeEvent>(OnFridgeChange);
		}

		private void OnLevelLoaded(LevelLoadedEvent obj)
		{
			SetMaterial();
		}

		private void OnFridgeChange(FridgeSkinChangeEvent obj)
		{
			SetMaterial();
		}

		public void SetMaterial()
		{
			if (IsSkinShopActive == false)
			{
				// Loaded from Resources on every call. If the asset is missing, Resources.Load
				// returns null and slot 0 of each renderer is set to null.
				Material material = Resources.Load<Material>("Materials/CommonFridgeMaterial");
				// Renderer.materials returns a copy of the array, so each copy is edited and then
				// assigned back. Only slot 0 changes; any further slots keep their materials.
				var materials = baseMeshRenderer.materials;
				materials[0] = material;
				baseMeshRenderer.materials = materials;
				var materials1 = door1MeshRenderer.materials;
				materials1[0] = material;
				door1MeshRenderer.materials = materials1;
				var materials2 = door2MeshRenderer.materials;
				materials2[0] = material;
				door2MeshRenderer.materials = materials2;
				return;
			}
			// With the shop on, the base and both doors get the equipped skin's material.
			var baseMaterials = baseMeshRenderer.materials;
			// GetCurrentFridgeSkin is called once per renderer, and only its first element is
			// used.
			baseMaterials[0] = inventorySystem.GetCurrentFridgeSkin()[0];
			baseMeshRenderer.materials = baseMaterials;
			var door1Materials = door1MeshRenderer.materials;
			door1Materials[0] = inventorySystem.GetCurrentFridgeSkin()[0];
			door1MeshRenderer.materials = door1Materials;
			var door2Materials = door2MeshRenderer.materials;
			door2Materials[0] = inventorySystem.GetCurrentFridgeSkin()[0];
			door2MeshRenderer.materials = door2Materials;
		}
	}
}
