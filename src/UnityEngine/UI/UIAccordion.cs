/*
 * Holds the transition mode and duration settings for an accordion container. The container
 * requires a vertical layout group, a content size fitter and a toggle group on the same object.
 * Its elements locate it through GetComponentInParent.
 */
namespace UnityEngine.UI
{
    [RequireComponent(typeof(UnityEngine.UI.VerticalLayoutGroup))]
    [RequireComponent(typeof(UnityEngine.UI.ContentSizeFitter))]
    [RequireComponent(typeof(ToggleGroup))]
    public class UIAccordion : MonoBehaviour
    {

        public enum Transition
        {
            Instant,
            Tween
        }


        [SerializeField]
        private Transition m_Transition = Transition.Instant;

        [SerializeField]
        private float m_TransitionDuration = 0.3f;

        public Transition transition { get { return m_Transition; } set { m_Transition = value; } }

        public float transitionDuration { get { return m_TransitionDuration; } set { m_TransitionDuration = value; } }

    }

}
