/*
 * Removes its own game object about 0.1 seconds after it starts.
 */
using UnityEngine;
using System.Collections; 

public class InvisibleIcon : MonoBehaviour {
	// Use this for initialization
	IEnumerator Start () {
	    // Unity runs an IEnumerator Start as a coroutine, so this wait delays the removal.
	    yield return new WaitForSeconds (0.1f);
		Destroy ( gameObject );
	
	}
	
	
}
