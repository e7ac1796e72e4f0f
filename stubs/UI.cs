// Stand-in of Unity UI and TextMeshPro (UnityEngine.UI: Graphic, Text, Image, RawImage;
// UnityEngine.EventSystems: EventSystem, PointerEventData and the pointer and drag interfaces;
// TMPro: TMP_Text and its text info). They cannot be had here: nothing is drawn, the host's
// `show` reads what these hold, and the host sends the pointer events (Host.Click, Host.Drag).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public CanvasRenderer canvasRenderer
            => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> enabledOnes = new List<EventSystem>();

        /// <summary>The last enabled one.</summary>
        public static EventSystem current { get; set; }

        public GameObject firstSelectedGameObject { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>
        /// Only stores the object. Unity's EventSystem also sends deselect and select events to the
        /// old and new selection.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        private void OnEnable()
        {
            enabledOnes.Add(this);
            // The newest enabled one becomes current here, and the setter takes any value. In
            // Unity, current is the earliest enabled one, and setting it only moves an enabled one
            // to the front.
            current = this;
            if (firstSelectedGameObject != null) SetSelectedGameObject(firstSelectedGameObject);
        }

        private void OnDisable()
        {
            enabledOnes.Remove(this);
            current = enabledOnes.Count > 0 ? enabledOnes[enabledOnes.Count - 1] : null;
        }

        internal static void Reset()
        {
            enabledOnes.Clear();
            current = null;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public InputButton button { get; set; }
        public GameObject pointerDrag { get; set; }
        public Vector2 position { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}

namespace TMPro
{
    [System.Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32 }

    public struct TMP_CharacterInfo
    {
        public char character;
        public int vertexIndex;
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
    }

    /// <summary>A text whose mesh holds four vertices per character; rich-text tags are not characters.</summary>
    public class TMP_Text : Graphic
    {
        private static readonly Regex tags = new Regex("<[^<>]*>");

        public string text { get; set; } = "";
        public float fontSize { get; set; } = 36;
        public FontStyles fontStyle { get; set; }
        public Mesh mesh { get; } = new Mesh();
        public TMP_TextInfo textInfo { get; } = new TMP_TextInfo();

        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false)
        {
            string shown = tags.Replace(text ?? "", "");
            textInfo.characterCount = shown.Length;
            textInfo.characterInfo = new TMP_CharacterInfo[shown.Length];
            var vertices = new Vector3[shown.Length * 4];
            for (int i = 0; i < shown.Length; i++)
            {
                textInfo.characterInfo[i] = new TMP_CharacterInfo { character = shown[i], vertexIndex = i * 4 };
                // Characters become fixed 10-unit squares in a row, whatever the font or size.
                // TextMesh Pro takes glyph sizes from the font asset.
                vertices[i * 4] = new Vector3(i * 10, 0, 0);
                vertices[i * 4 + 1] = new Vector3(i * 10, 10, 0);
                vertices[i * 4 + 2] = new Vector3(i * 10 + 10, 10, 0);
                vertices[i * 4 + 3] = new Vector3(i * 10 + 10, 0, 0);
            }
            mesh.vertices = vertices;
        }
    }
}
