/*
 * Move dice kinds, numbered from 0 in declared order.
 */
using System.Xml.Serialization;

namespace DLL_DataTables.UserAssets
{
	public enum MoveDiceType
	{
		MDBasic = 0,	
		MDTwoSection,
		MDThreeSection,
		MDOneNumber,
		MDDoubleUp,
		MDEvenOdd
	}
}
