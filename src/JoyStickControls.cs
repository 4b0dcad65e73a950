using UnityEngine;
using UnityEngine.EventSystems;

public class JoyStickControls : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {

	// bán kính cần điều khiển
	public float radius = 1;
	Vector2 input = Vector2.zero;

	public void OnPointerDown(PointerEventData eventData)
	{
		OnDrag(eventData);
	}
	// kéo: độ lệch so với tâm, tính theo bán kính
	public void OnDrag(PointerEventData eventData)
	{
		input = (eventData.position - (Vector2)transform.position) / radius;
	}
	// thả tay: về 0
	public void OnPointerUp(PointerEventData eventData)
	{
		input = Vector2.zero;
	}
	public float Horizontal()
	{
		return input.x;
	}
	public float Vertical()
	{
		return input.y;
	}
}
