/*
 * Declares the level-up caption row and the skill-effect base that the card skill-effect rows
 * extend.
 */
using DLL_Common;
using Enums = DLL_Common.Enums;
using System;

namespace DLL_DataTables._CommonClasses
{
	[Serializable]
	public class CardLevelupCaptionDesc
	{
		public int cidx;
		public string clv;
		public string icon1;
		public string icon2;
		public string desc;
	}

	[Serializable]
	public class SkillEffectDesc
	{
		public string eftype;
		public string rangeinfo = "nouse";
		public Enums.SkillEffect_RangeType rangetype;
		public int ev1;
		public int ev2;
		public int ev3;
		public int ev4;
		public int ev5;

		/// <summary>
		/// Copies all eight base fields from right, so any fields a subclass adds stay unchanged. A
		/// null right throws NullReferenceException on the first read.
		/// </summary>
		public void CopyFrom(SkillEffectDesc right)
		{
			this.eftype = right.eftype;
			this.rangeinfo = right.rangeinfo;
			this.rangetype = right.rangetype;
			this.ev1 = right.ev1;
			this.ev2 = right.ev2;
			this.ev3 = right.ev3;
			this.ev4 = right.ev4;
			this.ev5 = right.ev5;
		}
	}
}
