/*
 * Drives the left and right turn flags on tunaObject's Animator from how its yaw changes. Each
 * LateUpdate clears both flags and stores the frame's yaw change, scaled by deltaTime, in a ring
 * buffer. Once the buffer has filled, it compares the newest entry with the buffer's mean; a gap
 * of at least activationCoefficient sets left if positive and right if negative. TurnAte and
 * TurnLove set their flags for other scripts, which clear them directly on the Animator.
 */
using UnityEngine;

public class TunaAnimationManager : MonoBehaviour {
	
	public GameObject tunaObject;
	private Animator tunaAnimator;

	// 回転方向ベクトルを捕らえるまで処理しないためのフラグ
	private bool isFirst = true;

	// 回転方向ベクトルLog用
	public int rotateLogLength = 10;
	private bool isLoged;
	
	// 方向計算用
	// 直前の回転方向
	private float prevRotateY;
	// 回転方向ベクトル
	private float rotateCoefficientY;

	// 回転方向ベクトルをLogをとって移動方向を見る
	private float rotateCoefficientAverageY;
	private float rotateCoefficientDiffY;
	private int rotateLogKey;
	private float[] rotateLog;

	// 動作用
	// アニメーションの回数値閾値
	public float activationCoefficient = 1;
	// アニメーションの速度
	public float animationSpeed = 10;

	// テストオブジェクト
	public GameObject testObject;
	// デバッグ
	private bool look = false;
	
	public bool DebugPrint;
	private int countDebugTurnAte;

	// Use this for initialization
	void Awake () {
		// The buffer is sized once, from rotateLogLength, at Awake.
		rotateLog = new float[rotateLogLength];
		look = false;
	}
	
	// Update is called once per frame
	void LateUpdate() {

		if(tunaObject == null) {
			return;
		}
		
		tunaAnimator = GetAnimator();
		
		// Both turn flags are cleared every frame, so a turn stays set only on frames where the
		// check below fires again.
		tunaAnimator.SetBool("left",false);
		tunaAnimator.SetBool("right",false);

		Vector3 NewRotate = tunaObject.transform.rotation.eulerAngles;
	
		//ツナのアニメーション速度
     	tunaAnimator.speed = animationSpeed;
		if(! isFirst) {
			
			// DeltaAngle gives the signed shortest difference, so wrapping from 359 to 1 degree
			// counts as +2, not -358.
			rotateCoefficientY = Mathf.DeltaAngle(prevRotateY, NewRotate.y)* Time.deltaTime;
			
			rotateLog[rotateLogKey] = rotateCoefficientY;
			rotateLogKey++;
			if(rotateLogKey >= rotateLogLength) {
				// isLoged stays true after the first wrap, so averaging starts only once every
				// slot holds a real sample.
				isLoged = true;
				rotateLogKey = 0;
			}

			if(isLoged) {
				float sumRotate = 0;
				for(int i=0;i<rotateLogLength;i++) {
					sumRotate += rotateLog[i];
				}
				rotateCoefficientAverageY = sumRotate / rotateLogLength;
				// For example, with 10 entries averaging 0.1 and a newest entry of 1.2, the diff
				// is 1.1, which with activationCoefficient 1 sets left.
				rotateCoefficientDiffY = rotateCoefficientY - rotateCoefficientAverageY;
				
				if(Mathf.Abs(rotateCoefficientDiffY) >= activationCoefficient) {
					if(rotateCoefficientDiffY >= 0) {
						TurnLeft();
					} else {
						TurnRight();
					}
				}
			}
		}
		
		if(DebugPrint) {
			SendDebug.Message(new string[]{"TunaAnimationManager: countDebugTurnAte",countDebugTurnAte.ToString()});
		}

		if(testObject != null && testObject.gameObject != null) {
			Vector3 pos = testObject.transform.localPosition;
			// Shows the current diff as the test object's local x position.
			testObject.transform.localPosition = new Vector3(rotateCoefficientDiffY,pos.y,pos.z);
		}
		

		// 現在の向きを保存
		prevRotateY = NewRotate.y;
		
		// The first frame only records the yaw, since there is no previous value to take a
		// difference from.
		isFirst = false;
	}
	
	// @return void 
	public void TurnLeft() {
		if(look) {
			return;
		}
		tunaAnimator.SetBool("left",true);
	}
	
	// @return void 
	public void TurnRight() {
		if(look) {
			return;
		}
		tunaAnimator.SetBool("right",true);
	}
	
	// @return void 
	public void TurnAte() {
		countDebugTurnAte++;
		tunaAnimator.SetBool("ate",true);
	}
	
	// @return void 
	public void TurnLove() {
		tunaAnimator.SetBool("love",true);
	}
	
	// @return Animator  
	public Animator GetAnimator() {
		return tunaObject.GetComponent<Animator>();
	}
	
}
