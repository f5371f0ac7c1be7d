/*
 * Sets this object's UILabel once at Start to the caption looked up by caption_id; without a
 * UILabel it does nothing.
 */
using UnityEngine;
using DLL_DataTables;

public class CaptionController : MonoBehaviour
{
	public string caption_id;
	UILabel label;
	
	void  Awake()
	{
		label = GetComponent<UILabel>();
	}
	
	void  Start()
	{
		if (label == null)
			return;
		label.text = Util.GetCaption(caption_id);
	}
	
}
