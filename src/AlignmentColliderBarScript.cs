using UnityEngine;

public class AlignmentColliderBarScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider col){
		// Only objects tagged coins are matched here.
		if (col.gameObject.tag == "coins") {
		}
	}

	// Update is called once per frame
	void Update () {
	
	}



}
