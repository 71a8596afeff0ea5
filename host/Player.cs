// Unity's part at run time: the frame loop, taps and drags delivered to the object under the finger, and the
// screen printed as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using AFF;
using LanroTra.Baskets;
using LanroTra.Baskets.Pool;
using LanroTra.Baskets.UIBasket;
using LanroTra.ObjectToFill.Pool;
using LanroTra.Fridge.Boxes;
using LanroTra.Fridge.Magnet;
using LanroTra.Level;
using LanroTra.ObjectToFill.ObjectDatas;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Windows;
using LanroTra.UI.Shop;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class Player
    {
        /// <summary>Runs one typed line; returns false on quit.</summary>
        public static bool Command(string line, Action<string> print)
        {
            string[] parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
            switch (parts[0])
            {
                case "wait":
                    Engine.Run(float.Parse(parts.ElementAtOrDefault(1) ?? "1", CultureInfo.InvariantCulture));
                    return true;
                case "tap":
                    print(Tap(string.Join(" ", parts.Skip(1))));
                    return true;
                case "cell" when parts.Length >= 3:
                    print(TapCell(int.Parse(parts[1]), int.Parse(parts[2])));
                    return true;
                case "drag" when parts.Length >= 3:
                    print(Drag(parts[1], parts[2]));
                    return true;
                case "show":
                    print(Show());
                    return true;
                case "offline":
                case "online":
                    Application.internetReachability = parts[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                    print("device " + parts[0]);
                    return true;
                case "notification":
                    OneSignalSDK.OneSignal.OpenNotification(new OneSignalSDK.OSNotificationPayload { title = "Fridge", body = string.Join(" ", parts.Skip(1)) });
                    print("notification opened");
                    return true;
                case "quit":
                    Quit();
                    return false;
                default:
                    print("commands: tap NAME | cell X Y | drag NAME NAME | wait SECONDS | show | offline | online | notification | quit");
                    return true;
            }
        }

        /// <summary>The app goes to the background and closes, as when the player leaves it.</summary>
        public static void Quit()
        {
            Engine.Broadcast("OnApplicationPause", true);
            Engine.Broadcast("OnApplicationQuit", null);
        }

        /// <summary>The active object of that name; "NAME#2" is the second of several.</summary>
        private static GameObject Find(string name)
        {
            int hash = name.LastIndexOf('#');
            int nth = hash > 0 && int.TryParse(name.Substring(hash + 1), out int n) ? n : 0;
            if (nth > 0) name = name.Substring(0, hash);
            var found = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToList();
            return nth > 0 ? found.ElementAtOrDefault(nth - 1) : found.LastOrDefault();
        }

        /// <summary>
        /// A UI object takes the touch itself; a touch on a world object lands on the full-screen
        /// input canvas, at the object's point on the screen.
        /// </summary>
        private static GameObject Receiver(GameObject go) =>
            go.transform is RectTransform ? go
                : Object.FindObjectsOfType<Canvas>().Select(c => c.gameObject).FirstOrDefault(c => c.GetComponent<IPointerDownHandler>() != null) ?? go;

        private static bool Blocked(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.blocksRaycasts) return true;
            }
            return false;
        }

        private static PointerEventData Pointer(GameObject go)
        {
            Camera camera = Camera.main;
            Vector2 position = camera != null && !(go.transform is RectTransform) ? (Vector2)camera.WorldToScreenPoint(go.transform.position) : (Vector2)go.transform.position;
            var data = new PointerEventData(EventSystem.current) { position = position, pressPosition = position, pointerId = 0 };
            data.pointerCurrentRaycast = new RaycastResult { gameObject = go, worldPosition = go.transform.position, screenPosition = position };
            data.pointerPressRaycast = data.pointerCurrentRaycast;
            return data;
        }

        /// <summary>A finger down and up on the cell (x, y) of the fridge's box grid, counted from its lower left.</summary>
        public static string TapCell(int x, int y)
        {
            BaseBoxGrid grid = Object.FindObjectOfType<BaseBoxGrid>();
            if (grid == null || grid.grids == null || x < 0 || y < 0 || x >= grid.GetXLength() || y >= grid.GetYLength())
                return $"cell: no cell {x} {y} in the fridge";
            return Tap(grid.gameObject, Camera.main.WorldToScreenPoint(grid.grids[x, y, 0].WorldPosition), $"cell {x} {y}");
        }

        /// <summary>A finger down and up on the named object: down, up and click go to the first handler above it.</summary>
        public static string Tap(string name)
        {
            GameObject go = Find(name);
            if (go == null) return "tap: no active object named " + name;
            if (Blocked(go)) return "tap: " + name + " does not take touches now";
            return Tap(go, Pointer(go).position, name);
        }

        private static string Tap(GameObject go, Vector2 screen, string name)
        {
            PointerEventData data = Pointer(go);
            data.position = data.pressPosition = screen;
            EventSystem.PointerOverUI = go.transform is RectTransform;
            GameObject target = Receiver(go);
            GameObject down = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            data.pointerPress = down ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            Engine.Frame();
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerClickHandler);
            EventSystem.PointerOverUI = false;
            Engine.Frame();
            return "tapped " + name;
        }

        /// <summary>A finger pressed on one object, moved across to another and lifted there.</summary>
        public static string Drag(string from, string to)
        {
            GameObject a = Find(from), b = Find(to);
            if (a == null || b == null) return "drag: no active object named " + (a == null ? from : to);
            PointerEventData data = Pointer(a);
            ExecuteEvents.ExecuteHierarchy(Receiver(a), data, ExecuteEvents.pointerDownHandler);
            GameObject dragged = ExecuteEvents.ExecuteHierarchy(Receiver(a), data, ExecuteEvents.beginDragHandler);
            Engine.Frame();
            Vector2 end = Pointer(b).position;
            const int steps = 5;
            for (int i = 1; i <= steps; i++)
            {
                Vector2 next = Vector2.Lerp(data.pressPosition, end, (float)i / steps);
                data.delta = next - data.position;
                data.position = next;
                data.dragging = true;
                data.pointerCurrentRaycast = Pointer(i == steps ? b : a).pointerCurrentRaycast;
                if (dragged != null) ExecuteEvents.Execute(dragged, data, ExecuteEvents.dragHandler);
                Engine.Frame();
            }
            ExecuteEvents.ExecuteHierarchy(Receiver(b), data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(Receiver(b), data, ExecuteEvents.dropHandler);
            if (dragged != null) ExecuteEvents.Execute(dragged, data, ExecuteEvents.endDragHandler);
            Engine.Frame();
            return "dragged " + from + " to " + to;
        }

        /// <summary>The stand-in's screen: visible windows, texts and bars, and the game state.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"time {Time.time:F2}s");
            GameStateSystem states = GameStateSystem.Instance;
            if (states != null && states.CurrentGameState != null)
                sb.AppendLine("state " + states.CurrentGameState.GetType().Name);
            LevelSystem levels = LevelSystem.Instance;
            if (levels != null && levels.CurrentLevel != null)
                sb.AppendLine($"level {levels.CurrentLevelNumber} {levels.CurrentLevel.ID}" + (levels.IsLevelReady ? " ready" : " not ready"));
            foreach (BasketController basket in Object.FindObjectsOfType<BasketController>())
            {
                BasketObject item = basket.GetComponentInChildren<BasketObject>();
                sb.AppendLine($"basket {basket.name}: " + (item == null ? "empty" : $"{item.BasketObjectType} {item.ObjectType}")
                              + $" x{basket.BasketObjectData.InLevelCount}" + (basket.isOn ? " lifted" : "")
                              + (basket.canWatchRewardedVideo ? " locked, opens on an ad" : "")
                              + (basket.transform.Find("Key").gameObject.activeSelf ? " with a key" : ""));
            }
            foreach (Tile tile in Object.FindObjectsOfType<Tile>())
            {
                BasketObject item = (BasketObject)tile.Get("basketObject");
                sb.AppendLine($"tile {item?.ObjectType}: x{tile.Get("objectCount")}" + ((bool)tile.Get("isSelected") ? ", selected" : ""));
            }
            foreach (MonoBehaviour pool in Object.FindObjectsOfType<MonoBehaviour>().Where(c => c is ObjectPoolManager || c is BasketPoolManager))
            {
                var spawned = (System.Collections.IList)pool.Get("spawnedObjects");
                sb.AppendLine($"pool {pool.name}: {spawned.Count} objects, {spawned.Cast<Component>().Count(c => c != null && c.gameObject.activeSelf)} in use");
            }
            if (LanroTra.Systems.Currency.CurrencySystem.Instance != null)
                sb.AppendLine("keys " + LanroTra.Systems.Currency.CurrencySystem.Instance.GetCurrency("key").Currency);
            foreach (var chest in Object.FindObjectsOfType<LanroTra.UI.ChestRoom.Chests.Chest>().Select((c, i) => (c, i)))
                if (chest.c.GetComponentInParent<LanroTra.UI.ChestRoom.ChestRoomCanvas>().IsVisible)
                    sb.AppendLine($"chest {chest.i + 1}: " + (chest.c.IsOpeningCompleted
                        ? "opened, " + chest.c.GetComponentInChildren<TMP_Text>(true).text : "closed"));
            foreach (LanroTra.UI.KeyBubble.Bubble.BubbleMovementController bubble in Object.FindObjectsOfType<LanroTra.UI.KeyBubble.Bubble.BubbleMovementController>())
                sb.AppendLine($"key bubble at {bubble.transform.position}");
            foreach (LanroTra.Zoning.ZoningPanel zoning in Object.FindObjectsOfType<LanroTra.Zoning.ZoningPanel>())
                if (zoning.GetComponent<CanvasGroup>().alpha > 0)
                {
                    var zone = (Image)zoning.Get("currentZoneImage");
                    var marked = zoning.GetComponentsInChildren<LanroTra.Zoning.ZoningLevel>()
                        .Where(l => ((Image)l.Get("background")).color != Color.white)
                        .Select(l => l.GetComponentInChildren<TMP_Text>().text);
                    sb.AppendLine($"zone {zone.sprite?.name}, level {string.Join(" ", marked)} marked");
                }
            foreach (LanroTra.UI.Tutorial.TutorialManager tutorial in Object.FindObjectsOfType<LanroTra.UI.Tutorial.TutorialManager>())
            {
                var hand = (RectTransform)tutorial.Get("handTransform");
                if (PlayerPrefs.GetInt("SecondLevelTutorialState", 0) == 1 && hand.GetComponent<Image>().enabled)
                    sb.AppendLine($"tutorial hand at {hand.localPosition}");
            }
            foreach (LanroTra.UI.Cursors.Finger.FingerCursor cursor in Object.FindObjectsOfType<LanroTra.UI.Cursors.Finger.FingerCursor>())
                sb.AppendLine($"finger cursor at {cursor.transform.position}");
            var held = Resources.Load<ObjectDataManager>("Levels/ObjectDataManager")?.GetSelectedObjectDataGridContainer;
            sb.AppendLine("in hand: " + (held == null ? "nothing" : held.name.Replace("Item", "")));
            foreach (BoxConroller box in Object.FindObjectsOfType<BoxConroller>())
                sb.AppendLine($"box {box.name} at {box.transform.position}" + (box.IsBoxActive ? " in the fridge" : ""));
            FridgeDoor door = Object.FindObjectOfType<FridgeDoor>();
            if (door != null)
                sb.AppendLine("fridge door " + (door.IsOpen ? "open" : "closed"));
            foreach (BaseBoxGrid grid in Object.FindObjectsOfType<BaseBoxGrid>())
            {
                sb.AppendLine($"fill {grid.name}: {grid.FilledGridCount} of {grid.GridCount}");
                foreach (var placed in grid.GetComponentsInChildren<LanroTra.ObjectToFill.Place.ObjectGridDataContainer>())
                    sb.AppendLine($"placed {placed.name.Replace("Item(Clone)", "")} at cell {placed.firstCellIndex.x} {placed.firstCellIndex.y}");
            }
            GameObject fridge = GameObject.Find("Fridge");
            if (fridge != null)
                sb.AppendLine("skin fridge " + fridge.GetComponent<MeshRenderer>().materials[0]?.name + ", magnets "
                              + string.Join(" ", fridge.GetComponentsInChildren<MagnetDataContainer>().Select(m => m.ID)));
            foreach (BoxMeshController box in Object.FindObjectsOfType<BoxMeshController>())
                sb.AppendLine($"skin {box.name} {box.GetComponent<MeshFilter>().mesh?.name}");
            foreach (BasketMeshController basket in Object.FindObjectsOfType<BasketMeshController>().Take(1))
                sb.AppendLine($"skin baskets {basket.GetComponent<MeshFilter>().mesh?.name}");
            SkinShopWindow shop = Object.FindObjectOfType<SkinShopWindow>();
            if (shop != null && shop.IsVisible)
            {
                sb.AppendLine($"shop {shop.Get("CurrentCategory")} {shop.Get("CurrentShopTab")}");
                foreach (ShopItem item in Object.FindObjectsOfType<ShopItem>())
                    sb.AppendLine($"item {item.ItemID}: " + (item.IsOwned ? "owned" : $"locked, {item.Price} coins") + (item.IsSelected ? ", selected" : ""));
                foreach (MorePageShopMenu menu in Object.FindObjectsOfType<MorePageShopMenu>().Where(m => m.CanvasGroup.alpha > 0))
                    sb.AppendLine($"page {(int)menu.Get("currentIndex") + 1} of {menu.ShopItemContainers.Length}, dots "
                                  + string.Join(" ", menu.GetComponentsInChildren<ScrollDot>().Select(d => $"{d.transform.localScale.x:0.##}")));
            }
            var grocery = Object.FindObjectOfType<LanroTra.Systems.Windows.GroceryShopWindow>();
            if (grocery != null && grocery.IsVisible)
                foreach (var offer in grocery.GetComponentsInChildren<LanroTra.UI.GroceryShop.GroceryShopUiItem>())
                {
                    var item = (BasketObject)offer.Get("rewardObject");
                    int price = (int)offer.Get("price");
                    string state = LanroTra.Systems.GroceryShopSystem.Instance.CheckIfBought(item) ? "bought"
                        : price == 0 ? "for an ad" : LanroTra.Systems.Currency.CurrencySystem.Instance.GetCurrency("coin").Currency >= price ? "available" : "too few coins";
                    sb.AppendLine($"offer {offer.name}: {item?.GroceryShopName}, {price} coins, {state}");
                }
            var preview = Object.FindObjectOfType<LanroTra.Shop.Preview.Controllers.ShopPreviewController>();
            if (preview != null && preview.PreviewedItem != null)
                sb.AppendLine("preview " + preview.PreviewedItem.ItemID);
            foreach (NotificationController badge in Object.FindObjectsOfType<NotificationController>())
                sb.AppendLine($"badge {badge.name} x{badge.transform.localScale.x:0.##} at {badge.transform.localPosition}");
            foreach (BaseWindow w in Object.FindObjectsOfType<BaseWindow>())
                if (w.IsVisible || w.CanvasGroup == null || w.CanvasGroup.alpha > 0)
                    sb.AppendLine("window " + w.name);
            foreach (TMP_Text t in Object.FindObjectsOfType<TMP_Text>())
                sb.AppendLine($"text {t.name}: {t.text}");
            foreach (Image i in Object.FindObjectsOfType<Image>().Where(i => i.name.EndsWith("Bar")))
                sb.AppendLine($"bar {i.name}: {i.fillAmount:0.##}");
            foreach (Slider s in Object.FindObjectsOfType<Slider>())
                sb.AppendLine($"bar {s.name}: {s.value:0.##}");
            foreach (Toggle t in Object.FindObjectsOfType<Toggle>())
                sb.AppendLine("toggle " + t.name + (t.isOn ? " on" : " off"));
            foreach (Button b in Object.FindObjectsOfType<Button>())
                sb.AppendLine("button " + b.name + (b.IsInteractable() ? "" : " (disabled)"));
            return sb.ToString().TrimEnd();
        }
    }
}
