/*
 * Two quality levels, Normal numbered 0 and High 1.
 */
using System.Xml.Serialization;

namespace DLL_DataTables.Rewards
{
	public enum eQuality
	{
		Normal,
        High,
	}
}
