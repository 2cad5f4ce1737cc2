/*
 * Steers the active RCC vehicle fully right while this UI element is held and sets steering back
 * to center on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RightTurnBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{    
    private float rightInput = 0f;

    private bool pointerDown = false;

    public UnityEngine.Events.UnityEvent onLongClick;

    #region IPointerDownHandler implementation
    public void OnPointerDown (PointerEventData eventData)
    {
        pointerDown = true;

        rightInput = 1f;

        // Writes straight into the vehicle's steer input, so the last button pressed or released
        // decides the steering.
        RCC_SceneManager.Instance.activePlayerVehicle.steerInput = rightInput;
    }
   #endregion

    #region IPointerUpHandler implementation
    public void OnPointerUp (PointerEventData eventData)
    {
        Reset();

        rightInput = 0f;

        RCC_SceneManager.Instance.activePlayerVehicle.steerInput = rightInput;
    }
    #endregion

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset.
    /// </summary>
    void Reset ()
    {
        pointerDown = false;
    }
}
