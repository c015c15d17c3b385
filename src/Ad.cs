using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ad : MonoBehaviour
{
	//広告を表示するターゲット
	public GameObject Target;
	
	public string GetSource = string.Empty;

	//プライベート広告管理情報
	private Dictionary<int, JSONObject> Ads = new Dictionary<int, JSONObject> ();
	private string Label;
	private string URL;
	private bool Loaded;

	// Use this for initialization
	void Start ()
	{
		//起動と同時に自動取得
		Loaded = false;
		StartCoroutine ("GetJSON");
	}

	public void OnClick ()
	{
		if (!Loaded) {
			return;
		}
		//広告リンク先に飛ばす
		Application.OpenURL (URL);
	}

	public IEnumerator GetJSON ()
	{
	
		//取得開始
		Loaded = false;
		
		string url = GetSource;
		string replace = string.Empty;
		
		//プラットフォーム別変換
		#if UNITY_ANDROID&&(!UNITY_EDITOR)
		replace = "android";
		#elif UNITY_IPHONE&&(!UNITY_EDITOR)
		replace = "ios";
		#else
		replace = "windows";
		#endif
		
		//変換結果を置換文字列に反映
		url = url.Replace ("%PLATFORM%", replace);
		
		//取得開始
		WWW www = new WWW (url);
		yield return www;
		
		if (!string.IsNullOrEmpty (www.error)) {
			print (string.Format ("Fail Whale!\n{0}", www.error));
			yield break;
		}
		
		//データをパースします
		var json = new JSONObject (www.text);
		
		//リストの個数とかは全部取れるようになってる
		int i = 0;
		foreach (var a in json.list) {
			Ads.Add (i, a);
			i++;
		}
		
		//広告情報の仮設定
		SetAd ();
		
	}

	public void SetAd ()
	{
		Loaded = false;
	
		if (Ads.Count <= 0) {
			return;
		}
		
		SetAd (Random.Range (0, Ads.Count));
	}
	
	public void SetAd (int key)
	{
		JSONObject j = Ads [ key ];
		
		string image = j.GetField ("image").str;
		string url = j.GetField ("url").str;
		string label = j.GetField ("label").str;
		
		
		//画像取得
		StartCoroutine ("ImageLoad", image);
		
		//@note: 一旦広告の情報のみ保存情報だけにしておく
		URL = url;
		Label = label;
	}
	
	IEnumerator ImageLoad (string imageURL)
	{
		//画像取得用のURLを指定します
		WWW www = new WWW (imageURL);
		yield return www;
					
		if (!string.IsNullOrEmpty (www.error)) {
			print (string.Format ("Fail Whale!\n{0}", www.error));
			yield break;
		}
					
		//オブジェクトのマテリアルにテクスチャを割り当てます
		Target.renderer.material.mainTexture = www.texture;
		
		//取得完了
		Loaded = true;
		
	}
	
}
