/*
 * While playing, keeps this object at the z offset from the player measured at Start, leaving x
 * and y unchanged.
 */
using UnityEngine;

public class followPlayer : MonoBehaviour {
    public Transform playerTransform;

    private Vector3 offset;

	// Use this for initialization
	void Start () {
        offset = transform.position - playerTransform.position;
	}
	
	void FixedUpdate () {
        if (GameManager._intance.gameState == GameControlState.PLAYING)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, playerTransform.position.z + offset.z);
        }
	}
}
