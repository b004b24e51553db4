// Stand-in for the Unity engine (UnityEngine.UI): Graphic, Image and Text (state only, no drawing).
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected bool m_RaycastTarget = true;
        protected Material m_Material;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        // One material per graphic, made on first use (the mask shader's properties live on it).
        public virtual Material material
        {
            // While none is set, Unity returns the shared default material instead of making one
            // for each graphic.
            get { return m_Material ?? (m_Material = new Material()); }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] protected Sprite m_Sprite;
        [SerializeField] protected float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public void SetNativeSize()
        {
            if (m_Sprite == null)
                return;
            rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}
