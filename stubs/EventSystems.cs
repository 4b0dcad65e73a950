// Stand-in for Unity's event system (UnityEngine.EventSystems): the pointer handlers the host calls.
namespace UnityEngine.EventSystems {

public class PointerEventData {
	public Vector2 position;
}

public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
public interface IDragHandler { void OnDrag(PointerEventData eventData); }
public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
