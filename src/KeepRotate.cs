using UnityEngine;

public class KeepRotate : MonoBehaviour
{
    

    // Update is called once per frame
    void Update()
    {
        // 2 degrees per frame around Y, tied to frame rate and not timeScale. At 60 fps that is
        // 120° per second.
        transform.Rotate(0, 2, 0);
    }
}
