using UnityEngine;

public class SelectFoods : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only writes a log line; nothing else in this class does anything.
    /// </summary>
    public void Sushiotoko(){
        Debug.Log("Sushi");

    }
}
