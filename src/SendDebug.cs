/*
 * Sends the given strings to the first object tagged Tag by calling MethodName on it, and does
 * nothing if no such object exists.
 */
using UnityEngine;

public class SendDebug : MonoBehaviour {

    // 引数で受け取った文字列を表示します
    public static string Tag = "DebugPrint";
    public static string MethodName = "Add";
    public static void Message(params string[] str) {
        GameObject obj = GameObject.FindGameObjectWithTag(Tag);
        if (obj) {
            obj.SendMessage(MethodName, str);
        }
    }
}
