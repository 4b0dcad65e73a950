// Stand-in for AstarAI, the A* pathfinding package's movement script: the game only turns it on
// and off, so it does nothing.
using UnityEngine;

public class AstarAI : MonoBehaviour {
}
