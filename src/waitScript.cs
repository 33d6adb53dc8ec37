/*
 * Spins a wait image about Z: 50 degrees once, then 50 degrees per second in FixedUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class waitScript : MonoBehaviour
{
	public Image wait;
	void Start ()
    {
        wait.rectTransform.Rotate(new Vector3(0, 0, 50));
        
    }

    void Update ()
    {
		
	}

	void FixedUpdate(){
        wait.rectTransform.Rotate(new Vector3(0,0,50) * Time.deltaTime);

    }

}
