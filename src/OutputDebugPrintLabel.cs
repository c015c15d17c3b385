/*
 * While IsEnable is set, draws a key/value list of debug strings on screen with OnGUI. Add stores
 * a value by key, replacing any earlier value for that key. With ShowFPS, each OnGUI call adds an
 * FPS entry averaged over ten samples.
 */
using UnityEngine;
using System.Collections.Generic;

public class OutputDebugPrintLabel : MonoBehaviour
{
	
	Dictionary<string, string> DrawString = new Dictionary<string, string> ();
	
	public bool IsEnable;
	
	public bool ShowFPS;
	
	GUIStyle style;
	Rect rect;
	
	int fpsCount;
	const int fpsLength = 10;
	float[] fps;
	
	// Use this for initialization
	void Start ()
	{
		style = new GUIStyle ();
		style.fontSize = 20;
		rect = new Rect (0.0f, 0.0f, 600f, 2000f);
		
		fps = new float[ fpsLength ];
		
	}
	
	//処理前描画情報追加
	public void Add (string[] str)
	{
		// Needs at least a key and a value; further entries are ignored.
		if (str.Length <= 1) {
			return;
		}
		
		DrawString [ str [ 0 ]] = str [ 1 ];
	}
	
	
	void OnGUI ()
	{
		if (IsEnable) {
		
			if (ShowFPS) {
			
				// A ring buffer of ten samples, one per OnGUI call. Until all ten are filled, the
				// zeros left in it pull the average down: a single sample of 60 averages to 6.0.
				fps [ fpsCount ] = 1.0f / Time.deltaTime * Time.timeScale;
				fpsCount++;
				
				if (fpsCount >= fpsLength) {
					fpsCount = 0;
				}
				
				float fpsAverage = 0f;
				
				foreach (float val in fps) {
					fpsAverage += val;
				}
				
				Add (new string[ 2 ] { "FPS", (fpsAverage / fpsLength).ToString ("0.0") });
			
			
			}
		
			string result = string.Empty;
		
			// 描画対象
			foreach (KeyValuePair<string,string> item in DrawString) {
				// Each entry is drawn as [key], a tab, then the value, one line per key.
				string drawString = string.Format ("[{0}]\t{1}", item.Key, item.Value);			
				result += string.Format ("{0}\n", drawString);
			}
		
			GUI.Label (rect, result, style);
		
		}
	}
}
