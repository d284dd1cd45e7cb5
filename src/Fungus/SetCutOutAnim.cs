/*
 * A command that tweens an already active cut-out to a new position and/or scale over AnimateTime
 * by raising a static event, then continues at once.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Narrative",
                 "CutOut Animation",
                 "Move Portrait Cutout.")]
    [AddComponentMenu("")]
    public class SetCutOutAnim : Command
    {
        [Tooltip("Character cut out to anim (must have active cutout)")]
        [SerializeField] public string characterName = "Craig";

        [Tooltip("Animate position?")]
        public bool Move;

        [Tooltip("Animate scale?")]
        public bool Scale;

        [Tooltip("Position to move to.")]
        public Vector3 PositionTo;

        [Tooltip("Scale to transform to.")]
        public Vector3 ScaleTo = Vector3.one;

        [Tooltip("Tween time.")]
        public float AnimateTime = 1f;

        [HideInInspector]
        public delegate void CutOutMove(string c, bool move, bool scale, float time = 1, Vector3 toPosition = default(Vector3), Vector3 toScale = default(Vector3));
        public static event CutOutMove CutOutMoveEvent;

        /// <summary>
        /// Unlike SetCutOut, this fires even when Move and Scale are both false. The Move and Scale
        /// flags are passed through so the listener decides what to tween.
        /// </summary>
        public override void OnEnter()
        {
            // move or scale
            CutOutMove cutOutMove = CutOutMoveEvent;
            // Continue is not delayed by AnimateTime, so the block proceeds while the tween is
            // still running.
            if (cutOutMove != null)
            {
                cutOutMove(characterName, Move, Scale, AnimateTime, PositionTo, ScaleTo);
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
