// NOT a Unity API: the headless host's stand-in for the user's finger and eyes. It sends pointer events the
// way Unity's touch input module would, types into InputFields and prints what the active UI shows.
using System.Globalization;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class HeadlessInput
    {
        // Press, release and click on the object: down goes to the first handler up from it, the click to
        // the pressed object if it is also the click handler. False if the object is missing or inactive,
        // or nothing up from it handles a press or a click.
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            PointerEventData data = Press(go, CenterOf(go));
            bool handled = data.pointerPress != null;
            Release(go, data);
            return handled;
        }

        // Press, begin drag and one drag step of delta; the finger stays down until Lift (or the next
        // Drag) releases it and ends the drag. False if the object is missing or inactive, or nothing
        // up from it handles a drag.
        public static bool Drag(GameObject go, Vector2 delta)
        {
            Lift();
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            PointerEventData data = Press(go, CenterOf(go));
            if (data.pointerDrag == null)
            {
                Release(go, data);
                return false;
            }
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
            data.dragging = true;
            data.eligibleForClick = false;
            if (data.pointerPress != data.pointerDrag)
            {
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                data.pointerPress = null;
            }
            data.position += delta;
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
            s_heldObject = go;
            s_held = data;
            return true;
        }

        private static GameObject s_heldObject;
        private static PointerEventData s_held;

        // Lifts the finger that the last Drag left down (end drag), if any.
        public static void Lift()
        {
            if (s_held != null)
            {
                PointerEventData data = s_held;
                s_held = null;
                Release(s_heldObject, data);
            }
        }

        // The InputField on the object takes the text (reporting onValueChanged if it differs) and then
        // ends the edit (onEndEdit), as when the user types and confirms.
        public static bool Type(GameObject go, string text)
        {
            InputField field = go == null ? null : go.GetComponent<InputField>();
            if (field == null || !field.IsActive() || !field.IsInteractable())
            {
                return false;
            }
            EventSystem system = EnsureEventSystem();
            if (!system.alreadySelecting)
            {
                system.SetSelectedGameObject(go);
            }
            field.text = text;
            field.onEndEdit.Invoke(field.text);
            return true;
        }

        // One line per active object below root (root included), indented two spaces per depth.
        public static string Screen(GameObject root)
        {
            StringBuilder sb = new StringBuilder();
            if (root != null && root.activeInHierarchy)
            {
                Dump(root.transform, 0, sb);
            }
            return sb.ToString();
        }

        private static void Dump(Transform t, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(t.name);
            foreach (Component c in t.GetComponents<Component>())
            {
                if (c is Text text)
                {
                    sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
                }
                else if (c is Image image)
                {
                    if (image.sprite != null)
                    {
                        sb.Append(" sprite=").Append(image.sprite.name);
                    }
                    if (image.fillAmount != 1f)
                    {
                        sb.Append(" fill=").Append(Number(image.fillAmount));
                    }
                }
                else if (c is Toggle toggle)
                {
                    sb.Append(" isOn=").Append(toggle.isOn ? "true" : "false");
                }
                else if (c is InputField field)
                {
                    sb.Append(" input=\"").Append(field.text).Append('"');
                }
                else if (c is Slider slider)
                {
                    sb.Append(" value=").Append(Number(slider.value));
                }
                else if (c is Button button)
                {
                    sb.Append(" [button]");
                    if (!button.IsActive() || !button.IsInteractable())
                    {
                        sb.Append(" interactable=false");
                    }
                }
            }
            sb.Append('\n');
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.gameObject.activeInHierarchy)
                {
                    Dump(child, depth + 1, sb);
                }
            }
        }

        private static string Number(float v)
        {
            return v.ToString("0.###", CultureInfo.InvariantCulture);
        }

        // The host normally builds the scene's EventSystem; one is made if it is missing.
        private static EventSystem EnsureEventSystem()
        {
            EventSystem system = EventSystem.current;
            if (system == null)
            {
                system = new GameObject("EventSystem").AddComponent<EventSystem>();
                EventSystem.current = system;
            }
            return system;
        }

        private static Vector2 CenterOf(GameObject go)
        {
            RectTransform rt = go.transform as RectTransform;
            return rt == null ? (Vector2)go.transform.position : (Vector2)rt.TransformPoint(rt.rect.center);
        }

        private static RaycastResult Hit(GameObject go)
        {
            return new RaycastResult
            {
                gameObject = go
            };
        }

        private static PointerEventData Press(GameObject go, Vector2 position)
        {
            EventSystem system = EnsureEventSystem();
            PointerEventData data = new PointerEventData(system)
            {
                button = PointerEventData.InputButton.Left,
                position = position,
                pressPosition = position,
                eligibleForClick = true
            };
            data.pointerCurrentRaycast = Hit(go);
            data.pointerPressRaycast = data.pointerCurrentRaycast;
            // A press outside the selected object's selection handler clears the selection.
            if (ExecuteEvents.GetEventHandler<ISelectHandler>(go) != system.currentSelectedGameObject && !system.alreadySelecting)
            {
                system.SetSelectedGameObject(null, data);
            }
            // Touch input enters the object and each of its parents at the press.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
                data.hovered.Add(t.gameObject);
            }
            data.pointerEnter = go;
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            data.pointerPress = pressed != null ? pressed : ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            return data;
        }

        private static void Release(GameObject go, PointerEventData data)
        {
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
            {
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
            }
            data.eligibleForClick = false;
            data.pointerPress = null;
            if (data.pointerDrag != null && data.dragging)
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            }
            data.dragging = false;
            data.pointerDrag = null;
            // Lifting the finger exits everything that was entered.
            foreach (GameObject entered in data.hovered)
            {
                ExecuteEvents.Execute(entered, data, ExecuteEvents.pointerExitHandler);
            }
            data.hovered.Clear();
            data.pointerEnter = null;
        }
    }
}
