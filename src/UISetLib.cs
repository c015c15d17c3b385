/*
 * Lazily creates one shared instance that looks up the object named Panel once. It then loads
 * prefabs from Resources, instantiates them and parents them under that panel.
 */
using UnityEngine;

public class UISetLib {

    // シングルトンのインスタンス
    private static UISetLib my = null;
    private Transform panel = null;

    public static UISetLib Getinstatnce() {
        if (my == null) {
            my = new UISetLib();
        }
        return my;
    }

    //シングルトン初期化
    private UISetLib() {
        if (GameObject.Find("Panel") == null) {
            return;
        }
        panel = GameObject.Find("Panel").transform;
    }

    //生成したUIを子にする
    private void SetUI(GameObject ui) {
        // 元の座標、大きさを保持しておく
        Vector3 my_localpos = ui.transform.localPosition;
        Vector3 my_scale = ui.transform.localScale;

        // 子にする
        ui.transform.parent = panel;
        //座標、大きさを戻す
        ui.transform.localPosition = my_localpos;
        // Setting transform.parent keeps the world transform, which rewrites local position and
        // scale. Restoring the saved values keeps the prefab's layout relative to the panel.
        ui.transform.localScale = my_scale;
    }


    // UI生成（外部呼出し関数）
    // プレハブのpathを指定して生成する
    public GameObject LoadUI(string path) {
        // 引数で受け取ったパスを使用してプレハブをロード
        var ui = Resources.Load(path);
        // プレハブをゲームオブジェクトとしてインスタンス化
        var gameobject = Object.Instantiate(ui) as GameObject;

        // インスタンス化したオブジェクトを子にして、位置等を調整
        SetUI(gameobject);

        // 参照したいので返しておく
        return gameobject;
    }
}
