/*
 * Hides its own object as soon as it starts.
 */
using UnityEngine;

public class LoadHepler : MonoBehaviour
{
    private void Start()
    {
        gameObject.SetActive(false);
    }
}
