// Stand-in for the UI kit's controls: buttons that send their linked method to their script,
// panels, the panel manager, the scroll list and transitions.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public enum CONTROL_STATE { NORMAL, RELEASED }

	/// <summary>The script and method the scene links to the button.</summary>
	public MonoBehaviour script;
	public string method = "";

	int releasedFrame = -1;

	/// <summary>RELEASED on the frame after a tap's mouse-up, NORMAL otherwise.</summary>
	public CONTROL_STATE controlState
	{
		get { return Engine.frameCount == releasedFrame ? CONTROL_STATE.RELEASED : CONTROL_STATE.NORMAL; }
	}

	/// <summary>The player lifts a finger from the button on the coming frame; the button reads
	/// RELEASED on the frame after it.</summary>
	public void Tap()
	{
		releasedFrame = Engine.frameCount + 2;
	}

	/// <summary>The player presses the button: its linked method goes to its script.</summary>
	public virtual void Press()
	{
		if (script != null && !string.IsNullOrEmpty(method))
			Lifecycle.Send(script, method, null);
	}
}

public class UIActionBtn : UIButton { }

public class UIStateToggleBtn : UIButton
{
	public string[] states = new string[0];
	int state;

	public string StateName { get { return state < states.Length ? states[state] : state.ToString(); } }

	public int GetStateIndex(string stateName)
	{
		int index = System.Array.IndexOf(states, stateName);
		return index < 0 ? 0 : index;
	}

	public void SetToggleState(int index)
	{
		state = index;
	}
}

public class UIBtnChangePanel : UIButton
{
	/// <summary>The name of the panel the button brings in.</summary>
	public string changeToPanel = "";
	public float width;
	public float height;

	public void Setup(float w, float h)
	{
		width = w;
		height = h;
	}

	public override void Press()
	{
		base.Press();
		for (Transform t = transform; t != null; t = t.parent)
		{
			UIPanelManager manager = t.GetComponent<UIPanelManager>();
			if (manager != null)
			{
				manager.BringIn(changeToPanel);
				return;
			}
		}
	}
}

public class EZTransition
{
	public delegate void TransitionEnd(EZTransition transition);

	readonly List<TransitionEnd> ends = new List<TransitionEnd>();

	public void AddTransitionEndDelegate(TransitionEnd end) { ends.Add(end); }

	public void RemoveTransitionEndDelegate(TransitionEnd end) { ends.Remove(end); }

	internal void End()
	{
		foreach (TransitionEnd end in ends.ToArray())
			end(this);
	}
}

public class UIPanelBase : MonoBehaviour
{
	EZTransition bringIn = new EZTransition();

	public EZTransition GetTransition(UIPanelManager.SHOW_MODE mode) { return bringIn; }

	/// <summary>Activates the panel and all in it, tells its scripts it appears and runs the
	/// transition's end delegates.</summary>
	public void BringIn()
	{
		System.Console.WriteLine("[panel] " + name);
		gameObject.SetActiveRecursively(true);
		gameObject.SendMessage("PanelWillAppear");
		bringIn.End();
	}

	/// <summary>Tells the panel's scripts it goes and deactivates it and all in it.</summary>
	public void Dismiss()
	{
		if (!gameObject.activeSelf)
			return;
		gameObject.SendMessage("PanelWillDisappear");
		gameObject.SetActiveRecursively(false);
	}
}

public class UIPanel : UIPanelBase { }

public class UIPanelManager : MonoBehaviour
{
	public enum SHOW_MODE { BRING_IN }

	public UIPanelBase initialPanel;
	UIPanelBase current;

	public UIPanelBase CurrentPanel { get { return current; } }

	IEnumerable<UIPanelBase> Panels()
	{
		return Descendants(transform).Select(t => t.GetComponent<UIPanelBase>()).Where(p => p != null);
	}

	static IEnumerable<Transform> Descendants(Transform t)
	{
		foreach (Transform child in t)
		{
			yield return child;
			foreach (Transform d in Descendants(child))
				yield return d;
		}
	}

	/// <summary>Brings in the initial panel and dismisses the others.</summary>
	void Start()
	{
		foreach (UIPanelBase panel in Panels().ToArray())
			if (panel != initialPanel)
				panel.Dismiss();
		if (initialPanel != null)
			BringInImmediate(initialPanel);
	}

	public void BringInImmediate(UIPanelBase panel)
	{
		if (current != null && current != panel)
			current.Dismiss();
		current = panel;
		panel.BringIn();
	}

	public void BringIn(string panelName)
	{
		UIPanelBase panel = Panels().FirstOrDefault(p => p.name == panelName);
		if (panel != null)
			BringInImmediate(panel);
	}
}

public interface IUIListObject
{
	GameObject gameObject { get; }
	int Index { get; }
}

/// <summary>A list whose items are its children, in order.</summary>
public class UIScrollList : MonoBehaviour
{
	class Item : IUIListObject
	{
		public GameObject gameObject { get; set; }
		public int Index { get; set; }
	}

	int snapped = -1;

	List<Transform> Items() { return transform.Cast<Transform>().Where(t => t.gameObject).ToList(); }

	public int Count { get { return Items().Count; } }

	public IUIListObject SnappedItem
	{
		get
		{
			List<Transform> items = Items();
			return snapped >= 0 && snapped < items.Count ? new Item { gameObject = items[snapped].gameObject, Index = snapped } : null;
		}
	}

	public IUIListObject CreateItem(GameObject prefab, string text)
	{
		GameObject copy = (GameObject)Instantiate(prefab);
		copy.transform.parent = transform;
		return new Item { gameObject = copy, Index = Items().Count - 1 };
	}

	public void ClearList(bool destroy)
	{
		foreach (Transform t in Items())
		{
			t.parent = null;
			if (destroy)
				Destroy(t.gameObject);
		}
		snapped = -1;
	}

	public void ScrollToItem(int index, float scrollTime)
	{
		if (index >= 0 && index < Items().Count)
			snapped = index;
	}
}
