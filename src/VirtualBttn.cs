using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen button, pressed from pointer down to pointer up.
/// </summary>
public class VirtualBttn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	bool pressed;

	public void OnPointerDown (PointerEventData eventData) {
		pressed = true;
	}

	public void OnPointerUp (PointerEventData eventData) {
		pressed = false;
	}

	public bool Pressed {
		get {
			return pressed;
		}
	}
}
