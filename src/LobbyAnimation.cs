using UnityEngine;

public class LobbyAnimation : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(1, 2, 3);
    }
}
