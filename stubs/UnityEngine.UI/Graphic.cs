// Stand-in for Unity's UI graphics (Graphic, MaskableGraphic, Image, Text, CanvasUpdate): they hold their state, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public enum CanvasUpdate
    {
        PreRender,
    }

    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;
        private Material m_Material;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>
        /// Every transform of the stand-in is a RectTransform.
        /// </summary>
        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>
        /// Created on first read.
        /// </summary>
        public virtual Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material();
                }
                return m_Material;
            }
        }

        public virtual void Rebuild(CanvasUpdate update)
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        public float fillAmount { get; set; } = 1f;

        public void SetNativeSize()
        {
        }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = string.Empty;

        public int fontSize { get; set; } = 14;
    }
}
