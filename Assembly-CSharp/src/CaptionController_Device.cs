/*
 * At Start, fills this object's UILabel with caption_ios on iPhone and with caption_aos on Android
 * and on any non-mobile platform.
 */
using UnityEngine;
using DLL_DataTables;

public class CaptionController_Device : MonoBehaviour 
{
	public string caption_aos;
	public string caption_ios;
	
	UILabel label;
	
	void  Awake()
	{
		label = GetComponent<UILabel>();
	}
	
	void  Start()
	{
		if (label == null)
			return;
		
		// A mobile platform that is neither Android nor iPhone leaves the label unchanged.
		if (Application.isMobilePlatform)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				label.text = Util.GetCaption(caption_aos);
			}
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				label.text = Util.GetCaption(caption_ios);
			}
		}
		else
		{
			label.text = Util.GetCaption(caption_aos);
		}
	}
}
