/*
 * Drives a per-object highlight through a Highlighter registered with HighlightAdapter.
 * EnableHighlight only raises a flag, and while the flag stays raised Update reapplies
 * HighlightColor as both outline and overlay each frame. A frame is skipped when the parent or
 * wrapper Highlighter is enabled with the collision or joint config, so those highlights are not
 * painted over. DisableHighlight switches the effect off at once.
 */
using UnityEngine;
using Varwin;
using Varwin.Public;

namespace SupportLibrary
{
    public class HighlightBehaviour : MonoBehaviour
    {
        private Highlighter _varwinHighlightEffect;
        private bool _highlightState;
        private IHighlightConfig _config;
        private Highlighter _controllerHighlight;

        public Color HighlightColor = Color.cyan;

        private void Start()
        {
            _config = new HighlightConfig();
            // The parent lookup may find nothing; GetParentHighlight then falls back to the
            // wrapper's game object and caches what it finds there.
            _controllerHighlight = this.GetComponentInParent<Highlighter>();
            _varwinHighlightEffect = HighlightAdapter.Instance.AddHighlighter(this.gameObject);
        }

        public DefaultHighlightConfigs DefaultHighlightConfigs => HighlightAdapter.Instance.Configs;

        public Highlighter ControllerHighlight => GetParentHighlight();

        /// <summary>
        /// Takes effect on the next Update, not here.
        /// </summary>
        public void EnableHighlight()
        {
            _highlightState = true;
        }

        public void DisableHighlight()
        {
            _varwinHighlightEffect.IsEnabled = false;
            _highlightState = false;
        }

        private void Update()
        {
            if (_highlightState == false)
            {
                return;
            }

            if (ControllerHighlight != null)
            {
                // Each check reads ControllerHighlight, which runs GetParentHighlight on every
                // access; the cached field keeps those calls cheap once it is set.
                var isJointException = 
                    (ControllerHighlight.Config == DefaultHighlightConfigs.CollisionHighlight ||
                      ControllerHighlight.Config == DefaultHighlightConfigs.JointHighlight) && ControllerHighlight.IsEnabled;

                if (isJointException)
                {
                    return;
                }
            }
            
            ActivateHighlight();
        }

        private void ActivateHighlight()
        {
            _config.OutlineColor = HighlightColor;
            _config.OverlayColor = HighlightColor;
            _varwinHighlightEffect.IsEnabled = true;
            _varwinHighlightEffect.Config = _config;
        }

        private Highlighter GetParentHighlight()
        {
            if (!_controllerHighlight)
            {
                _controllerHighlight = this.gameObject.GetWrapper().GetGameObject().GetComponent<Highlighter>();
            }

            return _controllerHighlight;
        }
    }
}
