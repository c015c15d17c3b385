/*
 * Turns pointer drags into reactions. A press records the pointer, and each drag that carries it
 * farther than distance from the last recorded point spawns a random particle prefab with a sound
 * and raises the threshold by incDistance. DeleteAllParticles clears the spawned particles and
 * resets the threshold. On its first call after any reaction, while unlocked, it also decrements
 * the hunger display and locks.
 */
using UnityEngine;

public class TunaAhe : MonoBehaviour {

	public float defaultDistance;
	public float incDistance;
	float distance;

	public CharactorStatus charactorStatus;
	
	private bool ahed;
	public bool aheLock;

	public GameObject aheParticleParent;
	public GameObject[] aheParticles;

	public AudioSource aheSE;
	
	private Vector2 pointer;
	
	// Use this for initialization
	void Awake () {
		distance = defaultDistance;
	}

	void OnPress(bool pressed) {
		// マウスボタンが押されたとき
		if(Input.GetMouseButtonDown(0)) {
			pointer = GetTouchPosition();
		}
	}

	void OnDrag(Vector2 delta) {
		Vector2 touchPosition = GetTouchPosition();
		// ポインタの移動距離
		if(Vector2.Distance(pointer,touchPosition) > distance) {
			pointer = touchPosition;
			distance += incDistance;
			ahed = true;
			AddParticles();
		}
	}

	// @return Vector2 
	Vector2 GetTouchPosition() {
		return UICamera.lastTouchPosition;
	}

	// @return void 
	private void AddParticles() {
		// Integer Random.Range excludes the maximum, so key covers every index of aheParticles.
		int key = Random.Range(0,aheParticles.Length);

		aheSE.Play();
		GameObject obj = Instantiate(aheParticles[key]) as GameObject;
		obj.SetActive(false);
		obj.transform.parent = aheParticleParent.transform;
		obj.SetActive(true);		
	}

	public void DeleteAllParticles() {
		if(ahed && ! aheLock) {
			charactorStatus.DecrementHungerDisplayValue();
			aheLock = true;
		}
		
		ahed = false;
		distance = defaultDistance;

		foreach(Transform obj in aheParticleParent.transform) {
			Destroy (obj.gameObject);
		}
	}

}
