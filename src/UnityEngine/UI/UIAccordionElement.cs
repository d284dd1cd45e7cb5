/*
 * Makes each accordion entry a Toggle whose opening and closing are driven by animator triggers,
 * with its Selectable and toggle transitions turned off. Awake caches the parent accordion, the
 * layout element and the animator, hides the child named FoldOut and subscribes OnValueChanged.
 * The layout element's preferred height is the value the helpers work on: one measures the
 * content's natural height and the other sets it.
 */
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(LayoutElement))]
    public class UIAccordionElement : Toggle
    {
        [SerializeField]
        private float m_MinHeight = 18;

        [SerializeField]
        private float m_PrefHeight = 100;

        private UIAccordion m_Accordion = null;
        private RectTransform m_RectTransform = null;
        private LayoutElement m_LayoutElement = null;

        private Transform FoldOut;
        private Animator animator;

        protected override void Awake()
        {
            base.Awake();

            base.transition = Selectable.Transition.None;
            this.toggleTransition = ToggleTransition.None;

            m_Accordion = gameObject.GetComponentInParent<UIAccordion>();

            m_RectTransform = transform as RectTransform;

            m_LayoutElement = gameObject.GetComponent<LayoutElement>();
            onValueChanged.AddListener(OnValueChanged);

            //Get the FoldOut UI
            FoldOut = transform.FindChild("FoldOut");
            FoldOut.gameObject.SetActive(false);

            //Get the animator
            animator = gameObject.GetComponent<Animator>();
        }

        private bool previousState = false;
        public void OnValueChanged(bool state)
        {
            if (m_LayoutElement == null)
            {
                return;
            }

            if (state)
            {
                // Opening fires only on a false-to-true change, so a repeated true does not
                // restart the opening animation, while closing fires on every false.
                if(previousState == false)
                    animator.SetTrigger("StartOpen");
            }
            else
            {
                animator.SetTrigger("StartClose");
            }

            previousState = state;
        }

        protected float GetExpandedHeight()
        {
            if (m_LayoutElement == null)
            {
                return m_MinHeight;
            }

            float originalHeight = m_LayoutElement.preferredHeight;
            // Setting preferredHeight to -1 lets the layout report the content's own height. The
            // original value is then restored, so measuring leaves the element unchanged.
            m_LayoutElement.preferredHeight = -1;
            float expandedHeight = LayoutUtility.GetPreferredHeight(m_RectTransform);
            m_LayoutElement.preferredHeight = originalHeight;

            return expandedHeight;
        }

        protected void SetHeight(float height)
        {
            if (m_LayoutElement == null)
            {
                return;
            }

            m_LayoutElement.preferredHeight = height;
        }
    }
}
