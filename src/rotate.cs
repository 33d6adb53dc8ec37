/*
 * A MonoBehaviour whose Start and Update both have empty bodies.
 */
using UnityEngine;

public class rotate : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
    }
}
