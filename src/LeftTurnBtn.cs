/*
 * While this UI element is held, the active vehicle's steerInput is -1; on pointer up it returns
 * to 0.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class LeftTurnBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public UnityEvent onLongClick;
    bool pointerDown;
    float leftInput;

    public void OnPointerDown(PointerEventData eventData)
    {
        pointerDown = true;
        leftInput = 1;
        RCC_SceneManager.Instance.activePlayerVehicle.steerInput = -leftInput;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Reset();
        leftInput = 0;
        RCC_SceneManager.Instance.activePlayerVehicle.steerInput = -leftInput;

    }

    /// <summary>
    /// Clears only pointerDown. Unity also calls a method named Reset in the editor.
    /// </summary>
    void Reset()
    {

        pointerDown = false;

    }


}
