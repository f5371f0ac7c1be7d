/*
 * Sets local position, rotation and scale on a child of this object, from defaults or from a
 * per-name override list. Awake caches the transform and resets the first child to the defaults.
 * SetChildTransformController applies the first lsTranInfo entry whose name appears in the given
 * object's name, or the defaults when none matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChildTransformController : MonoBehaviour
{
	/// <summary>
	/// Rotations are stored as Euler angles in degrees and converted with Quaternion.Euler.
	/// </summary>
	[System.Serializable]
	public class ChildInfo{
		public string name;
		public Vector3 localPosition;
		public Vector3 localRotation;
		public Vector3 localScale;
	}

	Transform tran;
	public Vector3 defalutLocalPosition;
	public Vector3 defalutLocalRotation;
	public Vector3 defalutLocalScale = Vector3.one;

	public List<ChildInfo> lsTranInfo;



	void Awake()
	{
		tran = this.gameObject.transform;
		SetChildTransformController(null);
	}

	public void SetChildTransformController(GameObject _child)
	{
		if(_child == null)
		{
			if(tran.childCount > 0)
			{
				tran.GetChild(0).localScale = this.defalutLocalScale;
				tran.GetChild(0).localRotation = Quaternion.Euler(this.defalutLocalRotation);
				tran.GetChild(0).localPosition = this.defalutLocalPosition;
			}
			return;
		}

		string childName = _child.name;
		Transform child = _child.transform;

		// Matching is by substring and the first hit wins, so an entry named "A" also matches a
		// child called "AB"; list order decides overlaps.
		ChildInfo info = lsTranInfo.Find(p =>{return childName.Contains(p.name);});
		if(info == null)
		{
			// The childCount check is on this object, not on _child; with no children here nothing
			// is applied even when _child is given.
			if(tran.childCount > 0)
			{
				child.localScale = this.defalutLocalScale;
				child.localRotation = Quaternion.Euler(this.defalutLocalRotation);
				child.localPosition = this.defalutLocalPosition;
			}
		}
		else if(tran.childCount > 0)
		{
			child.localScale = info.localScale;
			child.localRotation = Quaternion.Euler(info.localRotation);
			child.localPosition = info.localPosition;
		}
	}


}
