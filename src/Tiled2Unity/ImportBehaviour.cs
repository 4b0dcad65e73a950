using UnityEngine;

namespace Tiled2Unity {
    /// <summary>
    /// Used only by the Editor to import Tile textures
    /// Used only in debug.
    /// This Component should have been removed from the scene on Awake and thus never shows up in-game.
    /// </summary>
    public class ImportBehaviour : MonoBehaviour {

        public string ImportName;

        /// <summary>
        /// Logs every frame while the component stays in a loaded scene, so a leftover import
        /// marker is noticed.
        /// </summary>
        void Update() {
            Debug.LogError(
                string.Format("ImportBehaviour {0} left in scene after importing. Check if import was successful and remove this object from scene {1}", ImportName, gameObject.name));
        }
    }

}
