using UnityEngine;

namespace Tiled2Unity {
    // Just a simple class for editors to export properties for.
    // This will give editors access to the Sorting Layer settings
    // https://docs.unity3d.com/ScriptReference/Renderer-sortingOrder.html
    public class SortingLayerExposed : MonoBehaviour 
    {
    }

}
