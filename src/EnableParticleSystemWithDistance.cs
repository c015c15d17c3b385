/*
 * Starts or stops this object's particle system based on its distance from a camera, checked on
 * every OnGUI call. Start resolves the camera, falling back to the object tagged MainCamera, and
 * then the particle system. If either is missing, it clears the private Enabled flag and all later
 * checks are skipped.
 */
using UnityEngine;

public class EnableParticleSystemWithDistance : MonoBehaviour {

    // Use this for initialization
    void Start() {
        my = this.gameObject;
        // A camera assigned in the inspector takes priority; the tag lookup runs only when none is
        // set.
        if (camera == null) {
            // カメラ、Translateされたものに対応するため
            var cam = GameObject.FindGameObjectWithTag("MainCamera");
            if (cam == null) {
                Enabled = false; // MainCameraが見つからなかったら、このスクリプトを終了
                return;
            }
            camera = cam.camera;
        }
        particlesystem = my.particleSystem;
        if (particlesystem == null) {
            Enabled = false; // 見つからなかったら
            return;
        }
    }

    void OnGUI() {
        if (Enabled == true) {
            // Example with distance 10 and LessThan: a distance of 7.5 plays the effect and 12
            // stops and clears it. A value outside the four enum cases leaves isTrue false, which
            // disables the effect.
            float dis = Vector3.Distance(my.transform.position, camera.transform.position);
            DiffForDebug = dis;
            bool isTrue = false;
            switch (InequalitySign)  {
                case InequalitySignType.GreaterThan:
                    if (dis > distance) isTrue = true;
                    break;
                case InequalitySignType.GreaterThanOrEqualTo:
                    if (dis >= distance) isTrue = true;
                    break;
                case InequalitySignType.LessThan:
                    if (dis < distance) isTrue = true;
                    break;
                case InequalitySignType.LessThanOrEqualTo:
                    if (dis <= distance) isTrue = true;
                    break;
            }
            Debug.Log(isTrue);
            if (isTrue) {
                EnableParticleSystem();
            }
            else {
                DisabledParticleSystem();
            }
        }
    }

    void EnableParticleSystem() {
        // Returning early while playing keeps repeated OnGUI calls from restarting the effect.
        if (particlesystem.isPlaying) return;
        particlesystem.Play(WithChild);
    }
    void DisabledParticleSystem() {
        if (particlesystem.isStopped) return;
        particlesystem.Stop(WithChild);
        // Clear after Stop removes particles still alive, so the effect vanishes at once.
        particlesystem.Clear(WithChild);
    }

    
    public enum InequalitySignType : byte { LessThan, LessThanOrEqualTo, GreaterThan, GreaterThanOrEqualTo }
    private GameObject my = null;
    public float DiffForDebug;
    public new Camera camera;
    public float distance;

    private ParticleSystem particlesystem = null;


    ///<summary>
    ///アクティブにしない<br />
    ///そもそも、スクリプトが動かないように
    ///</summary>
    private bool Enabled = true;

    public InequalitySignType InequalitySign;
    ///<summary>
    ///子もパーティクルシステムを設定しているのなら<br />
    ///こちらもtrueに
    ///</summary>
    public bool WithChild = false;
}
