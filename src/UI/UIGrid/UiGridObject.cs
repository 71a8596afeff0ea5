/*
 * Holds one grid icon's cell index, count, label and image, and keeps the count in step with pool
 * events for the data container it stands for: a spawn lowers the count, while a despawn raises it
 * and shows the icon again. OnToggle lowers the count the same way a spawn does. GridRect is the
 * icon's own RectTransform, so hiding it at zero deactivates the whole icon.
 */
using LanroTra.ObjectToFill.Events;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.EventSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.UIGrid {
  public class UIGridObject : MonoBehaviour {
    public int GridIndex;
    public RectTransform GridRect;
    public  int InLevelCount;

    public ObjectGridDataContainer objectGridDataContainer;
    public TextMeshProUGUI TextMesh;
    public Image Image;

    private void Awake() {
      GridRect = GetComponent<RectTransform>();
      // Picked up from this GameObject; UISwiperHandler.Initialize overwrites it for icons that
      // UIGridManager creates.
      objectGridDataContainer = GetComponent<ObjectGridDataContainer>();
    }

    private void Start() {
      EventManager.RegisterHandler<SpawnObjectPoolableEvent>(OnSpawnObject);
      EventManager.RegisterHandler<DespawnObjectPoolableEvent>(OnDespawnObject);
    }

    // Registered for the icon's life, not while enabled: the icon hides itself at zero and a
    // despawn must still bring it back.
    private void OnDestroy() {
      EventManager.UnregisterHandler<SpawnObjectPoolableEvent>(OnSpawnObject);
      EventManager.UnregisterHandler<DespawnObjectPoolableEvent>(OnDespawnObject);
    }
    
    private void OnSpawnObject(SpawnObjectPoolableEvent spawnObjectPoolableEvent) {
      // Matched by object reference, so each icon reacts only to its own container.
      if (spawnObjectPoolableEvent.ObjectGridDataContainer != objectGridDataContainer) {
        return;
      }
      // Tests the old value, then lowers it: 1 shows 0. From 0 the count drops to -1, the label
      // stays unchanged and the icon is not hidden.
      if (InLevelCount-- >= 1)
        TextMesh.text = InLevelCount.ToString();

      if (InLevelCount == 0) {
        GridRect.gameObject.SetActive(false);
      }
    }

    private void OnDespawnObject(DespawnObjectPoolableEvent despawnObjectPoolableEvent) {
      if (despawnObjectPoolableEvent.ObjectGridDataContainer != objectGridDataContainer)
        return;

      InLevelCount++;
      TextMesh.text = InLevelCount.ToString();
      GridRect.gameObject.SetActive(true);
    }
    
    public void OnToggle() {
        if (InLevelCount-- >= 1)
            TextMesh.text = InLevelCount.ToString();

        if (InLevelCount == 0) {
          GridRect.gameObject.SetActive(false);
        }
    }
  }
}
