/*
 * Half a second after start, sets the active RCC player vehicle's gasInput to 1, so it drives at
 * full gas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeepMoving : MonoBehaviour
{
    float gasInput;
    // Start is called before the first frame update
    void Start()
    {
        gasInput = 1.0f;
        StartCoroutine(AfterStart());
        
    }

    IEnumerator AfterStart()
    {
        yield return new WaitForSeconds(0.5f);
        RCC_SceneManager.Instance.activePlayerVehicle.gasInput = gasInput;
    }
}
