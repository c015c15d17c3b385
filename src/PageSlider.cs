/*
 * Cycles through Pages with wraparound, sliding between pages with one of two TweenPosition
 * components. PageNext and PagePrev record prevPage, move nowPage and call ChangePage. ChangePage
 * positions both pages, restarts the matching tween and activates the new page. The old page stays
 * active until EndSlideAnimation, or the next page change, deactivates it.
 */
using UnityEngine;

public class PageSlider : MonoBehaviour
{
	public GameObject[] Pages;
	public int DefaultPage;
	
	private enum SlideAnimationType
	{
		LeftToRight,
		RightToLeft,
		NULL
	}
	
	int nowPage;
	int prevPage;

	public TweenPosition LeftToRight;
	public TweenPosition RightToLeft;

	void Awake ()
	{
		ChangePage (DefaultPage);
		// prevPage starts at 0, so with a DefaultPage other than 0 the first page change
		// deactivates page 0 through the check in PageNext and PagePrev.
		nowPage = DefaultPage;
		
		LeftToRight.enabled = false;
		RightToLeft.enabled = false;
	}

	public void PagePrev ()
	{
		// A page still sliding out from the last change is hidden before the next one.
		if (prevPage != nowPage) {
			Passive (prevPage);
		}
		prevPage = nowPage;
		if (nowPage == 0) {
			// Wraps around, so with five pages Prev from page 0 goes to page 4.
			nowPage = Pages.Length - 1;
		} else {
			nowPage--;
		}
		ChangePage (nowPage, prevPage, SlideAnimationType.RightToLeft);
	}
	

	public void PageNext ()
	{
		// A page still sliding out from the last change is hidden before the next one.
		if (prevPage != nowPage) {
			Passive (prevPage);
		}
		prevPage = nowPage;
		if (nowPage >= Pages.Length - 1) {
			nowPage = 0;
		} else {
			nowPage++;
		}
		ChangePage (nowPage, prevPage, SlideAnimationType.LeftToRight);
	}
	
	void ChangePage (int page)
	{
		ChangePage (page, -1, SlideAnimationType.NULL);
	}
	
	void ChangePage (int page, int prev, SlideAnimationType slideAnimationType)
	{
		int count = 0;
		int targetpage = 0;
		int prevpage = -1;
		
		// Turns page and prev into valid indexes: a page out of range falls back to 0, and a prev
		// out of range stays -1, which means no slide.
		foreach (GameObject obj in Pages) {
			if (count == page) {
				targetpage = count;
			}
		
			if (count == prev) {
				prevpage = count;
			}
		
			count++;
		}
	
		// With no previous page, as at startup, the target is just shown without animation.
		if (prevpage == -1) {
			Active (targetpage);
		} else {
		
			// Rewinding both tweens before enabling one makes a change that starts mid-slide play
			// from the beginning.
			LeftToRight.ResetToBeginning ();
			RightToLeft.ResetToBeginning ();

			switch (slideAnimationType) {
			case SlideAnimationType.LeftToRight:
				// The outgoing page is reset to x = 0 and the incoming one is placed at x = 660
				// before the tween runs; RightToLeft places it at -660 instead.
				SetDefaultSide (prevpage);
				SetLeftSide (targetpage);
				LeftToRight.enabled = true;
				break;
			case SlideAnimationType.RightToLeft:
				SetDefaultSide (prevpage);
				SetRightSide (targetpage);
				RightToLeft.enabled = true;
				break;
			}
		
			Active (targetpage);
		
		}
	
	}
	
	public void EndSlideAnimation ()
	{
		Passive (prevPage);
	}
	
	public void EnableColliderAll ()
	{
	}
	
	public void DisableColliderAll ()
	{
		foreach (GameObject obj in Pages) {
			GameObject open = obj.transform.FindChild ("open").gameObject;
			Debug.Log (open);
			
			GameObject close = open.transform.FindChild ("close").gameObject;
			Debug.Log (close);
		}
	}

	void Active (int page)
	{
		Pages [page].SetActive (true);
	}
	
	void Passive (int page)
	{
		Pages [page].SetActive (false);
	}
	
	void SetDefaultSide (int page)
	{
		Pages [page].transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
	}
	
	void SetLeftSide (int page)
	{
		Pages [page].transform.localPosition = new Vector3 (660.0f, 0.0f, 0.0f);
	}
	
	void SetRightSide (int page)
	{
		Pages [page].transform.localPosition = new Vector3 (-660.0f, 0.0f, 0.0f);
	}
	
}
