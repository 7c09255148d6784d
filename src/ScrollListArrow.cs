/*
 * Drives one arrow button of a scroll list. Update hides the arrow when the snapped item sits at
 * that arrow's end of the list. Scroll moves the list one item in the arrow's direction, never
 * past the first or last item.
 */
using UnityEngine;

public class ScrollListArrow : MonoBehaviour 
{
	public UIScrollList scrollList;
	public bool leftArrow;
	public bool rightArrow;
	public float scrollSpeed = 0.75f;
	
	private enum Disable 
	{ 
		Left,
		Right,
		None
	};
	
	private Disable disable = Disable.None;
	
	public void Start()
	{
		// start by scrolling to the first horizontal level so that the first item appears prime
		scrollList.ScrollToItem(1, 0.0f);
	}
	
	public void Update()
	{
		if( scrollList.SnappedItem != null )
		{
			// Index 0 hides a left arrow and the last index hides a right arrow. In a one-item
			// list, index 0 matches first.
			if( scrollList.SnappedItem.Index == 0 )
			  disable = Disable.Left;
			else if( scrollList.SnappedItem.Index == scrollList.Count-1)
			  disable = Disable.Right;
			else
			  disable = Disable.None;
			
			switch( disable )
			{
				case Disable.Left:
					if( leftArrow )
                        		GetComponent<Renderer>().enabled = false;
					else
						GetComponent<Renderer>().enabled = true;		
					break;
				case Disable.Right:
					if( rightArrow )
                      			GetComponent<Renderer>().enabled = false;
					else
						GetComponent<Renderer>().enabled = true;
					break;
				case Disable.None:
					GetComponent<Renderer>().enabled = true;
					break;
			}
		}
		else
		{
			scrollList.ScrollToItem(1, 0.0f);
		    
		}
	}
	
	public void Scroll()
	{
		IUIListObject i = scrollList.SnappedItem;
		if( i != null )
		{
			// Any arrow without leftArrow set scrolls right; rightArrow is not checked here.
			if( leftArrow )
			{
				int nextItemX = i.Index - 1;
				if( nextItemX >= 0 )
				{
					scrollList.ScrollToItem( nextItemX, scrollSpeed);
				}
			}
			else
			{
				int nextItemX = i.Index + 1;
				if( nextItemX < scrollList.Count )
				{
					scrollList.ScrollToItem( nextItemX, scrollSpeed );
				}	
			}
		}
	}
}
