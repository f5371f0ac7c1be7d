using System.Collections.Generic;
using System.Linq;

using DLL_Common.Enums;

namespace DLL_DataTables.DropContainers
{
    public class DropItemInfo
    {
        public int idx;
        public int rarity;
        public RewardType type;
        public int v1;
        public int v2;
        public int v3;
    }

    /// <summary>
    /// Drop items grouped by idx. dic_drop_item_list stays null until Optimize has run.
    /// </summary>
    public class DropList_DataTable
    {
        public List<DropItemInfo> drop_item_list = new List<DropItemInfo>();

        protected bool bOpti = false;
        public Dictionary<int, List<DropItemInfo>> dic_drop_item_list;

        public void Optimize()
        {
            if (bOpti)
                return;

            // Rows that share an idx form one group, kept in list order. Reading a missing idx
            // throws KeyNotFoundException.
            dic_drop_item_list = drop_item_list.GroupBy(row => row.idx).ToDictionary(row => row.Key, row => row.ToList());
            bOpti = true;
        }
    }

    // TCBox > Prime > DropClass > DropItems
    // TCBox > Prime > DropClass > Sets > Count > DropItems

    public class TCBoxPrimeInfo
    {
        public int tcbox_idx; // 박스 인덱스
        public int tcboxgroup_idx; // 박스 그룹
        public string name;
        public string desc;
        public string icon;
        public string box_open;
        public int bbid; // 필요한 칩(인벤토리에 소유되고 있는) 인덱스
        public int ref_idx; // 예) 고정 드랍0, 확률드랍0, S1시즌드랍0
        public List<TCBoxDropClassInfo> dropclass; // 드롭 구조가 들어 있음
        public List<TCBoxGroupNode> grouplist;
    }

    public class TCBoxDropClassInfo
    {
        public enum DCType : int
        {
            Fix = 0,
            Booster = 1, // 기본이 부스터
        }

        public int idx; // 카드 팩 인덱스
        public DCType type; // 고정 & 부스터
        public int chance; // 100% & 기본 부스트 확률 조정 가능
        public int ref_idx; // 예) 고정 드랍0, S1시즌드랍0 등 코드 참조용
        public List<DropItemInfo> droplist; // 고정 보상 리스트
        public List<TCBoxBoost_SetInfo> setlist;
    }

    public class TCBoxBoost_SetInfo
    {
        public int idx; // 카드 팩 그룹 인덱스
        public int setidx; // 운수에 따른 팩 확률 다름
        public int rarity;
        public int ref_idx;
        public List<TCBoxBoost_CountInfo> countlist;
    }

    /// <summary>
    /// One branch of the nested drop structure, using the list and count fields named below.
    /// </summary>
    public class TCBoxBoost_CountInfo
    {
        public int gidx;
        /// <summary>
        /// How many items are drawn from droplist for this branch.
        /// </summary>
        public int count; // 뽑는 개수
        public int ref_idx;
        public List<DropItemInfo> droplist; // 뽑을 보상 리스트, 가차, 분기)(나침반에 의한)) <= 랜덤 선택됨
    }
}
