// Stand-in for the car-physics asset's vehicle controller and scene manager: the inputs that the
// game's scripts set, and the enums that the network codec reads. No vehicle physics.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public enum IndicatorsOn
    {
        Off,
        Right,
        Left,
        All
    }

    public enum WheelType
    {
        FWD,
        RWD,
        AWD,
        BIASED
    }

    public float gasInput;
    public float steerInput;

    void Awake()
    {
        RCC_SceneManager.Instance.activePlayerVehicle = this;
    }
}

public class RCC_SceneManager
{
    public static RCC_SceneManager Instance { get; } = new RCC_SceneManager();

    public RCC_CarControllerV3 activePlayerVehicle;
}
