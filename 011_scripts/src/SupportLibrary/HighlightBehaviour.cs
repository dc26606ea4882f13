/*
 * Applies a colored outline and overlay highlight to this object through the shared
 * HighlightAdapter, and gives way to a controller highlighter found among its parents. Start
 * creates the highlighter and its config. EnableHighlight and DisableHighlight only toggle a flag.
 * While the flag is set, Update reapplies the color every frame, unless the controller highlighter
 * is enabled and showing a collision or joint config.
 */
using UnityEngine;
using Varwin;
using Varwin.Public;

namespace SupportLibrary
{
    public class HighlightBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Read on every Update while the highlight is enabled, so a change shows on the next
        /// frame.
        /// </summary>
        public Color HighlightColor = Color.cyan;
        
        private Highlighter _varwinHighlightEffect;
        private bool _highlightState;
        private IHighlightConfig _config;
        private Highlighter _controllerHighlight;

        private void Start()
        {
            _config = new HighlightConfig();
            _controllerHighlight = GetComponentInParent<Highlighter>();
            _varwinHighlightEffect = HighlightAdapter.Instance.AddHighlighter(gameObject);
        }

        public DefaultHighlightConfigs DefaultHighlightConfigs => HighlightAdapter.Instance.Configs;
        
        public Highlighter ControllerHighlight => GetParentHighlight(); 

        /// <summary>
        /// Only sets the flag; the effect itself is switched on by the next Update.
        /// </summary>
        public void EnableHighlight()
        {
            _highlightState = true;
        }

        public void DisableHighlight()
        {
            // Turned off here at once, because Update stops touching the effect once the flag is
            // false.
            _varwinHighlightEffect.IsEnabled = false;
            _highlightState = false;
        }

        private void Update()
        {
            if (!_highlightState)
            {
                return;
            }
            
            if (ControllerHighlight)
            {
                // Collision and joint highlights on the controller take precedence; while one is
                // enabled, this object's effect is left as it was.
                if (ControllerHighlight.Config == DefaultHighlightConfigs.CollisionHighlight || ControllerHighlight.Config == DefaultHighlightConfigs.JointHighlight)
                {
                    if (ControllerHighlight.IsEnabled)
                    {
                        return;
                    }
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
            // Find parent of this object because Grab() destroy Highlighters and create new
            if (!_controllerHighlight)
            {
                _controllerHighlight = gameObject.GetWrapper().GetGameObject().GetComponent<Highlighter>();
            }

            return _controllerHighlight;
        }
    }
}
