/*
 * On Awake, centres this object horizontally at 29% of screen height.
 */
using UnityEngine;

public class UIRestar : MonoBehaviour
{
    private void Awake()
    {
        transform.position = new Vector3(Screen.width / 2, Screen.height * 0.29f, 0);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
