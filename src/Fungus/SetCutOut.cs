/*
 * A command that shows or hides a character's cut-out portrait and can tween its position and
 * scale. It raises one event to set the cut-out's active state and starting transform. When
 * animation is requested, it raises a second event that tweens to the final transform.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Narrative",
                 "CutOut",
                 "Tell a portrait to be in the CutOut version.")]
    [AddComponentMenu("")]
    public class SetCutOut : Command
    {
        [Tooltip("Character to put into a cut out (must have cutout component)")]
        [SerializeField] public string characterName = "Craig";

        [SerializeField] public bool active = false;
        
        [HideInInspector]
        public delegate void CutOutActive(string c, bool active, Vector3 position, Vector3 scale);
        public static event CutOutActive CutOutActiveEvent;

        public delegate void CutOutMove(string c, bool move, bool scale, float time = 1, Vector3 toPosition = default(Vector3), Vector3 toScale = default(Vector3));
        public static event CutOutMove CutOutMoveEvent;

        [Header("Transform")]
        [Tooltip("Final position of the CutOut.")]
        public Vector3 Position;
        [Tooltip("Final scale of the CutOut.")]
        public Vector3 Scale = Vector3.one;

        [Header("Animate")]
        [Tooltip("Animate the position of the CutOut?")]
        public bool AnimatePosition;
        [Tooltip("Start position of the CutOut, if animating.")]
        public Vector3 PositionStart;
        [Tooltip("Animate the scale of the CutOut?")]
        public bool AnimateScale;
        [Tooltip("Start scale of the CutOut, if animating.")]
        public Vector3 ScaleStart = Vector3.one;
        [Tooltip("Tween time.")]
        public float AnimateTime = 1f;
    
        public override void OnEnter()
        {
            // When a property isn't animated, its start value is overwritten with the final one,
            // so the cut-out appears directly at its target. Example: Position (2,0,0) with
            // AnimatePosition off sends (2,0,0) to the active event. The overwrite is kept on the
            // component.
            if (!AnimatePosition)
            {
                PositionStart = Position;
            }       

            if (!AnimateScale) 
            {
                ScaleStart = Scale;
            }

            // active call
            CutOutActive cutOutActive = CutOutActiveEvent;
            // The event is copied into a local before the check so it cannot become null between
            // the check and the call.
            if (cutOutActive != null)
            {
                cutOutActive(characterName, active, PositionStart, ScaleStart);
            }

            // move or scale
            CutOutMove cutOutMove = CutOutMoveEvent;
            // The move event fires only if at least one property animates. It carries the final
            // Position and Scale, while the active event above carried the start values.
            if (( AnimatePosition || AnimateScale) && cutOutMove != null)
            {
                cutOutMove(characterName, AnimatePosition, AnimateScale, AnimateTime, Position, Scale);
            }

            Continue();
        }

        public override string GetSummary()
        {
            if (characterName != string.Empty)
            {
                return characterName;
            }

            return characterName;
        }

        public override Color GetButtonColor()
        {
            return new Color32(220, 120, 220, 255);
        }
    }
}
