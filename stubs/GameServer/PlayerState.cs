// Stand-in for the game's server: one player's state, seeded from player.json, and a handler for
// each request (a method taking that Request_ class), which changes the state and says what changed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using DLL_Common.Constraints;
using DLL_Common.Enums;
using DLL_Common.Protocol;
using DLL_Common.Protocol.Lobby;
using DLL_Common.UserAssets;
using DLL_DataTables.DropContainers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public class PlayerState
    {
        /// <summary>What check-in answers: the player's profile, wallet, decks, skins and dice.</summary>
        public Response_CheckIn account = new Response_CheckIn();
        public List<MailInfo> mails = new List<MailInfo>();
        /// <summary>Each leaderboard's top list; the player's own row is found in it by uid.</summary>
        public Dictionary<LeaderBoardTabType, LeaderBoard> boards = new Dictionary<LeaderBoardTabType, LeaderBoard>();
        /// <summary>Seconds left in the league and endless PvP seasons when the server starts.</summary>
        public long league_remain_sec, endless_remain_sec;
        /// <summary>The match mode the player is looking for, null when not looking.</summary>
        public GameMode? finding;

        DateTime started = DateTime.UtcNow;
        readonly Random rand = new Random();
        static TCBox_DataTable tcboxes;
        static string tables;

        /// <summary>The state in a player file; the data tables are in Tables beside it.</summary>
        public static PlayerState Load(string file)
        {
            tables = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), "Tables");
            return JsonConvert.DeserializeObject<PlayerState>(File.ReadAllText(file));
        }

        /// <summary>The chest tables, read from the same data files the client ships.</summary>
        static TCBox_DataTable Chests()
        {
            if (tcboxes == null)
            {
                var drops = Table<DropList_DataTable>("DropListTable");
                drops.Optimize();
                tcboxes = Table<TCBox_DataTable>("TCBoxTable");
                tcboxes.Optimize(drops);
            }
            return tcboxes;
        }

        /// <summary>
        /// A table's rows. Its dictionaries, and the lists inside its rows, are the links that
        /// Optimize builds, not data: they are not read, so they stay null until Optimize.
        /// </summary>
        static T Table<T>(string name)
        {
            var overrides = new XmlAttributeOverrides();
            Func<FieldInfo, bool> list = f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
            foreach (FieldInfo field in typeof(T).GetFields().Where(f => typeof(System.Collections.IDictionary).IsAssignableFrom(f.FieldType)))
                overrides.Add(typeof(T), field.Name, new XmlAttributes { XmlIgnore = true });
            foreach (Type row in typeof(T).GetFields().Where(list).Select(f => f.FieldType.GetGenericArguments()[0]))
                foreach (FieldInfo link in row.GetFields().Where(list))
                    overrides.Add(row, link.Name, new XmlAttributes { XmlIgnore = true });
            using (var reader = File.OpenText(Path.Combine(tables, name + ".xml")))
                return (T)new XmlSerializer(typeof(T), overrides).Deserialize(reader);
        }

        /// <summary>Runs the handler of the named request under the state's lock.</summary>
        public object Handle(string name, JObject body)
        {
            MethodInfo handler = GetType().GetMethods().FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.Name == name);
            if (handler == null)
                return new ResponseHeader { rt = (int)ErrorCode.NAProtocol, rt_if = name };
            object request = body.ToObject(handler.GetParameters()[0].ParameterType);
            try
            {
                lock (this)
                    return JObject.FromObject(handler.Invoke(this, new[] { request })).ToObject(handler.ReturnType);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(name + ": " + e.InnerException);
                return new ResponseHeader { rt = (int)ErrorCode.Exception, rt_if = e.InnerException.Message };
            }
        }

        static void Spend(FinanceAsset asset, long amount)
        {
            long free = Math.Min(asset.free_cur, amount);
            asset.free_cur -= free;
            asset.paid_cur -= amount - free;
        }

        /// <summary>Adds an item to the player's assets and says what changed in update.</summary>
        void Give(ItemCommonDesc itm, AssetsUpdatePackByRewarding update)
        {
            FinanceAssetWallets wallet = account.fcPack;
            update.rcvinfos.Add(itm);
            switch ((RewardType)itm.type)
            {
                case RewardType.Reward_FC_Gold: wallet.GOLD.free_cur += itm.v1; update.fcPack.GOLD = wallet.GOLD; break;
                case RewardType.Reward_FC_Gem: wallet.GEM.free_cur += itm.v1; update.fcPack.GEM = wallet.GEM; break;
                case RewardType.Reward_FC_CP: wallet.CP.free_cur += itm.v1; update.fcPack.CP = wallet.CP; break;
                case RewardType.Reward_Pack_TCBox:
                    for (int i = 0; i < Math.Max(1, itm.v2); i++)
                    {
                        var items = new List<ItemCommonDesc>();
                        int rcid = 0;
                        Chests().PopItems(itm.v1, rand, items, 1, ref rcid);
                        foreach (ItemCommonDesc drop in items) Give(drop, update);
                    }
                    break;
                case RewardType.Reward_ITM_CaptainCard: update.captainCardList.Add(AddCard(account.captainCardList, itm)); break;
                case RewardType.Reward_ITM_CrewCard: update.crewCardList.Add(AddCard(account.crewCardList, itm)); break;
                case RewardType.Reward_ITM_ShipCard: update.shipCardList.Add(AddCard(account.shipCardList, itm)); break;
            }
        }

        /// <summary>A card's copies (v2) go to the card of that id (v1), made when the player has none.</summary>
        T AddCard<T>(List<T> cards, ItemCommonDesc itm) where T : CardItem, new()
        {
            T card = cards.FirstOrDefault(c => c.ID == itm.v1);
            if (card == null)
            {
                long sid = account.captainCardList.Concat<CardItem>(account.crewCardList).Concat(account.shipCardList).Select(c => c.SID).DefaultIfEmpty(0).Max() + 1;
                card = new T { SID = sid, ID = itm.v1, Lv = 1, crt_dt = DateTime.UtcNow };
                cards.Add(card);
            }
            card.Cnt += Math.Max(1, itm.v2);
            return card;
        }

        public Response_CheckIn CheckIn(Request_CheckIn req)
        {
            account.srvTime = DateTime.UtcNow;
            account.Mail_NewCount = mails.Count;
            return account;
        }

        public Response_MailBox_List MailBox_List(Request_MailBox_List req)
        {
            return new Response_MailBox_List { mails = mails };
        }

        /// <summary>Takes each mail out of the box and gives its item.</summary>
        public Response_MailBox_TakeItems MailBox_TakeItems(Request_MailBox_TakeItems req)
        {
            var res = new Response_MailBox_TakeItems();
            foreach (MailID id in req.ids)
            {
                MailInfo mail = mails.FirstOrDefault(m => m.ridx == id.ridx);
                if (mail == null)
                {
                    res.rt = (int)ErrorCode.MailBox_NotExists;
                    return res;
                }
                mails.Remove(mail);
                Give(mail.itm, res.assetsUpdates);
                res.ids.Add(id);
            }
            return res;
        }

        /// <summary>A board's top list, the player's row in it, and its season's time left.</summary>
        public Response_LeaderBoards_TopList LeaderBoards_TopList(Request_LeaderBoards_TopList req)
        {
            LeaderBoard board;
            if (!boards.TryGetValue(req.tab, out board))
                board = new LeaderBoard();
            board.tab = req.tab;
            board.myRank = board.ranklist.FirstOrDefault(n => n.uid == account.accPrimeIf.uid) ?? new LeaderBoardRankNode();
            board.league = Season(league_remain_sec);
            board.endlessPvp = Season(endless_remain_sec);
            return new Response_LeaderBoards_TopList { board = board };
        }

        LeaderBoardSeason Season(long remainAtStart)
        {
            long remain = remainAtStart - (long)(DateTime.UtcNow - started).TotalSeconds;
            return new LeaderBoardSeason
            {
                remainSec = Math.Max(0, remain),
                state = remain > 0 ? Response_LeaderBoards_TopList.State.LEADER_BOARD_EVENT_STATE_IN_PROGRESS : Response_LeaderBoards_TopList.State.LEADER_BOARD_EVENT_STATE_NONE,
            };
        }

        public Response_GameMatch_Find GameMatch_Find(Request_GameMatch_Find req)
        {
            finding = (GameMode)req.rMD;
            return new Response_GameMatch_Find { rMD = req.rMD };
        }

        public Response_GameMatch_CancelFind GameMatch_CancelFind(Request_GameMatch_CancelFind req)
        {
            finding = null;
            return new Response_GameMatch_CancelFind();
        }

        public Response_ConvertGoldIntoGem ConvertGoldIntoGem(Request_ConvertGoldIntoGem req)
        {
            var res = new Response_ConvertGoldIntoGem { need_gold = req.need_gold };
            int gem = CommonConstraints.ConvertGoldIntoGem(req.need_gold);
            if (account.fcPack.GEM.Currency < gem)
            {
                res.rt = (int)ErrorCode.NotEnoughAsset_Gem;
                return res;
            }
            Spend(account.fcPack.GEM, gem);
            account.fcPack.GOLD.free_cur += req.need_gold;
            res.spent_gem = gem;
            res.synch_fcPack = account.fcPack;
            return res;
        }

        /// <summary>Skipping the guide marks the step asked and every later one done.</summary>
        public Response_GuideMode_Skip GuideMode_Skip(Request_GuideMode_Skip req)
        {
            foreach (GuideModeInfo guide in account.guide_list.Where(g => g.guide_step >= req.step))
                guide.bDone = true;
            return new Response_GuideMode_Skip { guide_list = account.guide_list };
        }
    }
}
