using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Requires a parent; rewritten every frame so the marker stays five units above the parent
        // and looks straight down.
        transform.position = transform.parent.position + Vector3.up * 5;
        transform.localEulerAngles = new Vector3(90, 0, 0);
	}
}
