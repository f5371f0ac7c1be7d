/*
 * Turns fortress descriptor rows into a weighted lottery: InitFortressBoardEX lays each nonzero
 * kind_rate end to end as a half-open range, and Select draws a number and returns the kind whose
 * range holds it.
 */
using System;
using System.Collections.Generic;
// xml 직렬화관련
using System.Xml.Serialization;
using DLL_Common.Enums;

namespace DLL_DataTables.BattleBoards
{
	public class InitFortressDesc
	{
		public int mode; // 0 기존 1 최초 다이스롤 보물상자 2 친구맵 보물상자
		public int bbid; // 어떤 보드판에서 사용하는건지
		public int kind;
		public int kind_rate;
	}

	public class InitFortressNode
	{
		public int m_nGochaValue = 0;
		public int m_nBegin = 0;
		public int m_nEnd = 0;
	}

	public abstract class InitFortressBoard
	{
		protected readonly int m_nRate = 1;
		protected int m_nMinVal = 0;
		protected int m_nMaxVal = 0;
		protected List<InitFortressNode> m_listBoard = new List<InitFortressNode>();

		public abstract int Select(Random ran);
	}

	public class InitFortressBoardEX : InitFortressBoard
	{
		public InitFortressBoardEX(List<InitFortressDesc> datas)
		{
			foreach (var node in datas) {
				// Zero-rate rows get no range, so Select can never return their kind.
				if (node.kind_rate == 0)
					continue;
				int nVal = node.kind_rate * m_nRate;
				InitFortressNode data = new InitFortressNode ();
				data.m_nGochaValue = node.kind;
				data.m_nBegin = m_nMaxVal;
				data.m_nEnd = m_nMaxVal + nVal;
				m_listBoard.Add(data);
				m_nMaxVal += nVal;
			}
		}

		public override int Select(Random ran)
		{
			// Rates 3 and 1 give ranges [0,3) and [3,4), so a draw of 3 returns the second kind;
			// with no rows Next(0,0) yields 0, nothing matches, and 1 is returned.
			int iVal = ran.Next(m_nMinVal, m_nMaxVal);			
			foreach (var node in m_listBoard){
				if(node.m_nBegin <= iVal && iVal < node.m_nEnd)
				{
					return node.m_nGochaValue;
				}
			}
			return 1;
		}
	}

	public class FortressTemplate{
		public int kind;
		public int pn;
		public int tileidx;
		public int lv;
	}
}
