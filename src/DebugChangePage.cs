/*
 * Shows one page GameObject at a time: each change deactivates all pages, then activates the
 * chosen one. Start shows defaultPage, and the five parameterless methods select pages 0 to 4.
 */
using UnityEngine;

public class DebugChangePage : MonoBehaviour
{

	public int defaultPage;
	public GameObject[] pages;
	
	void Start ()
	{
		OnChangePage (defaultPage);
	}
	
	public void OnChangePage1 ()
	{
		OnChangePage (0);
	}

	public void OnChangePage2 ()
	{
		OnChangePage (1);
	}
	
	public void OnChangePage3 ()
	{
		OnChangePage (2);
	}
	
	public void OnChangePage4 ()
	{
		OnChangePage (3);
	}
	
	public void OnChangePage5 ()
	{
		OnChangePage (4);
	}
	
	void OnChangePage (int key)
	{
		foreach (GameObject obj in pages) {
			obj.SetActive (false);
		}
		
		// key must index pages; an out-of-range key throws after every page has already been
		// hidden.
		pages [key].SetActive (true);
	}
}
