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
using DLL_Common.Protocol.GameRoom;
using DLL_Common.Protocol.GameRoom.SkillEffectNotifications;
using DLL_Common.Protocol.Lobby;
using DLL_Common.UserAssets;
using DLL_Common.Shops;
using DLL_DataTables.DropContainers;
using DLL_DataTables.League;
using DLL_DataTables.Shops;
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
        /// <summary>What the shop sells; a package's remainSec counts from the server's start.</summary>
        public Response_Shop_Enter shop = new Response_Shop_Enter();
        /// <summary>Ends the room: no notice is sent any more, and no roll or answer is waited for.</summary>
        public void Close()
        {
            push = null;
            finding = null;
            rolled.Set();
            answered.Set();
        }

        /// <summary>The dice the next roll is forced to (0: not forced), as the cheat panel set them.</summary>
        public int cheatLeft, cheatRight;
        /// <summary>
        /// The opponent the room seats the player against, the seconds a search takes to find
        /// it, and the seconds between the room's notices.
        /// </summary>
        public long opponent = 2001;
        public float matchSeconds = 2f, roomStepSeconds = 1.5f;
        /// <summary>
        /// The parts of the room, in order (board: the fortresses' notices; captain: a captain
        /// combat; siege: a siege ask and, if fought, its battle), the seconds each roll is waited
        /// for, each side's HP and the toll of the opponent's fortress.
        /// </summary>
        public string room = "board,captain,siege";
        public float combatSeconds = 10f;
        public int myHP = 100, opponentHP = 100, siegeToll = 100;
        /// <summary>The rolls and siege answers the player sent.</summary>
        public int rollsAsked;
        public bool? siegeFight;
        readonly System.Threading.ManualResetEventSlim rolled = new System.Threading.ManualResetEventSlim();
        readonly System.Threading.ManualResetEventSlim answered = new System.Threading.ManualResetEventSlim();
        /// <summary>The task of the latest search: only its room is played.</summary>
        int? playing;
        /// <summary>Sends a message to the player unasked; set by the player's connection.</summary>
        [JsonIgnore]
        public Action<object> push;

        /// <summary>Store purchases opened and not yet paid or cancelled, by sequence.</summary>
        public Dictionary<long, Request_Purchase_Prepare> purchases = new Dictionary<long, Request_Purchase_Prepare>();

        DateTime started = DateTime.UtcNow, skinsCounted = DateTime.UtcNow;
        readonly Random rand = new Random();
        static TCBox_DataTable tcboxes;
        static Shop_StableProductsDataTable stable;
        static League_DataTable league;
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

        static Shop_StableProductsDataTable Stable()
        {
            if (stable == null)
                stable = Table<Shop_StableProductsDataTable>("Shop_StableProductsTable");
            return stable;
        }

        static League_DataTable League()
        {
            if (league == null)
                league = Table<League_DataTable>("LeagueTable");
            return league;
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

        /// <summary>Adds an item to the player's assets and says what changed in update; a chest is received as what it drops.</summary>
        void Give(ItemCommonDesc itm, AssetsUpdatePackByRewarding update)
        {
            FinanceAssetWallets wallet = account.fcPack;
            if (itm.type != (int)RewardType.Reward_Pack_TCBox)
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
                case RewardType.Reward_ITM_MovingDice: update.diceList.Add(AddCard(account.diceList, itm)); break;
            }
        }

        /// <summary>Takes a price from the wallet; false, and nothing taken, when it is short.</summary>
        bool Pay(RewardType type, long amount, AssetsUpdatePackByRewarding update)
        {
            FinanceAssetWallets wallet = account.fcPack;
            FinanceAsset asset = type == RewardType.Reward_FC_Gold ? wallet.GOLD : type == RewardType.Reward_FC_Gem ? wallet.GEM : type == RewardType.Reward_FC_CP ? wallet.CP : null;
            if (asset == null || asset.Currency < amount)
                return false;
            Spend(asset, amount);
            if (asset == wallet.GOLD) update.fcPack.GOLD = asset;
            if (asset == wallet.GEM) update.fcPack.GEM = asset;
            if (asset == wallet.CP) update.fcPack.CP = asset;
            return true;
        }

        static ErrorCode Short(RewardType type)
        {
            return type == RewardType.Reward_FC_Gold ? ErrorCode.NotEnoughAsset_Gold : type == RewardType.Reward_FC_Gem ? ErrorCode.NotEnoughAsset_Gem : ErrorCode.NotEnoughAsset_CP;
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
            Skins();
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

        /// <summary>The seconds left of what is sold for a time, counted from the server's start.</summary>
        int Left(int remainAtStart)
        {
            return remainAtStart - (int)(DateTime.UtcNow - started).TotalSeconds;
        }

        PackageProduct Package(long sicode)
        {
            PackageProduct package = shop.thePackageList.FirstOrDefault(p => p.SICODE == sicode);
            if (package == null) return null;
            var copy = JObject.FromObject(package).ToObject<PackageProduct>();
            if (copy.bExpire) copy.remainSec = Left(package.remainSec);
            return copy;
        }

        /// <summary>The shop now; the daily cards start anew, their buys forgotten, when their time is up.</summary>
        public Response_Shop_Enter Shop_Enter(Request_Shop_Enter req)
        {
            DailyCardCorner daily = shop.theDailyCardCorner;
            if (daily.nextrefresh_dt <= DateTime.UtcNow)
            {
                daily.recentrefresh_dt = DateTime.UtcNow;
                daily.nextrefresh_dt = DateTime.UtcNow.AddSeconds(daily.remainTime > 0 ? daily.remainTime : 86400);
                foreach (DailyCardInnerList inner in daily.innerList.Values) inner.BCI.boughtcnt = 0;
            }
            var res = new Response_Shop_Enter { theCommon_GemList = shop.theCommon_GemList, theDailyCardCorner = daily };
            res.thePackageList = shop.thePackageList.Select(p => Package(p.SICODE)).ToList();
            res.theDailyCardCorner.remainTime = (int)Math.Ceiling((daily.nextrefresh_dt - DateTime.UtcNow).TotalSeconds);
            return res;
        }

        /// <summary>A package is on sale while in stock and in time; a gem while the shop lists it.</summary>
        public Response_Shop_CheckDate Shop_CheckDate(Request_Shop_CheckDate req)
        {
            var res = new Response_Shop_CheckDate { corner = req.corner, sicode = req.sicode };
            PackageProduct package = Package(req.sicode);
            if (req.corner == ShopCorner.Package_Combine && (package == null || package.BCI.remaincnt < 1))
                res.rt = (int)ErrorCode.Shop_NotEnoughBuyCnt;
            else if (req.corner == ShopCorner.Package_Combine && package.bExpire && package.remainSec <= 0)
                res.rt = (int)ErrorCode.Shop_TimeOver;
            else if (req.corner == ShopCorner.Gem && !shop.theCommon_GemList.Any(g => g.SICODE == req.sicode))
                res.rt = (int)ErrorCode.Shop_ProductError;
            return res;
        }

        /// <summary>A product of the stable table (gold, dice), a gem product or a daily card the shop lists, bought with assets.</summary>
        public Response_Shop_CommonProduct_Buy Shop_CommonProduct_Buy(Request_Shop_CommonProduct_Buy req)
        {
            var res = new Response_Shop_CommonProduct_Buy { sicode = req.sicode };
            RewardType priceType, itemType;
            int price, amount;
            DailyCardInnerList daily = shop.theDailyCardCorner.innerList.Values.FirstOrDefault(d => d.itmList.Any(i => i.SICODE == req.sicode));
            if (!req.bStable && daily != null)
                return DailyCard_Buy(daily, res);
            if (req.bStable)
            {
                CommonProductDesc row = Stable().corner_common.FirstOrDefault(p => p.SICODE == req.sicode);
                if (row == null) { res.rt = (int)ErrorCode.Shop_ProductError; return res; }
                priceType = row.price_type; price = row.price_v1; itemType = row.itm_type; amount = row.itm_v1;
            }
            else
            {
                CommonProduct gem = shop.theCommon_GemList.FirstOrDefault(p => p.SICODE == req.sicode);
                if (gem == null) { res.rt = (int)ErrorCode.Shop_ProductError; return res; }
                if (gem.payCate == ShopItemPaymentCategory.IAP) { res.rt = (int)ErrorCode.Shop_PaidProduct; return res; }
                priceType = gem.price.t; price = gem.price.a; itemType = (RewardType)gem.itm.type; amount = gem.itm.v1;
            }
            if (!Pay(priceType, price, res.assetsUpdates)) { res.rt = (int)Short(priceType); return res; }
            Give(new ItemCommonDesc { type = (int)itemType, v1 = amount }, res.assetsUpdates);
            return res;
        }

        /// <summary>
        /// A daily card at the table's price for the copies of the day already bought; the next
        /// one costs more.
        /// </summary>
        Response_Shop_CommonProduct_Buy DailyCard_Buy(DailyCardInnerList daily, Response_Shop_CommonProduct_Buy res)
        {
            DailyCardItem card = daily.itmList[0];
            DailycardPrice row = Stable().dailycard_price.FirstOrDefault(p => p.card_type == (RewardType)card.itm.type);
            if (row == null || daily.BCI.remaincnt < 1) { res.rt = (int)ErrorCode.Shop_NotEnoughBuyCnt; return res; }
            if (!Pay(row.price_t, row.GetOneCardPrice(daily.BCI.boughtcnt), res.assetsUpdates)) { res.rt = (int)Short(row.price_t); return res; }
            Give(card.itm, res.assetsUpdates);
            daily.BCI.boughtcnt++;
            card.price = new PriceInfo { t = row.price_t, a = (int)row.GetOneCardPrice(daily.BCI.boughtcnt) };
            res.daily = daily;
            return res;
        }

        /// <summary>A package paid with assets: its price taken, its items given, one more bought.</summary>
        public Response_Shop_CommonPackage_Buy Shop_CommonPackage_Buy(Request_Shop_CommonPackage_Buy req)
        {
            var res = new Response_Shop_CommonPackage_Buy();
            PackageProduct package = shop.thePackageList.FirstOrDefault(p => p.SICODE == req.sicode);
            Response_Shop_CheckDate check = Shop_CheckDate(new Request_Shop_CheckDate { corner = ShopCorner.Package_Combine, sicode = req.sicode });
            if (check.rt != 0) { res.rt = check.rt; return res; }
            if (package.payCate == ShopItemPaymentCategory.IAP) { res.rt = (int)ErrorCode.Shop_PaidProduct; return res; }
            if (!Pay(package.price.t, package.price.a, res.assetsUpdates)) { res.rt = (int)Short(package.price.t); return res; }
            GivePackage(package, res.assetsUpdates);
            res.package = Package(req.sicode);
            return res;
        }

        void GivePackage(PackageProduct package, AssetsUpdatePackByRewarding update)
        {
            foreach (ItemCommonDesc itm in package.itmlist) Give(itm, update);
            package.BCI.boughtcnt++;
        }

        /// <summary>A treasure box of the stable table: its price taken and the box opened.</summary>
        public Response_Shop_TreasureBox_Buy Shop_TreasureBox_Buy(Request_Shop_TreasureBox_Buy req)
        {
            var res = new Response_Shop_TreasureBox_Buy { sicode = req.sicode };
            TreasureBoxDesc box = Stable().corner_treasurebox.FirstOrDefault(p => p.SICODE == req.sicode);
            if (box == null) { res.rt = (int)ErrorCode.Shop_ProductError; return res; }
            if (!Pay(box.price_t, box.price_a, res.assetsUpdates)) { res.rt = (int)Short(box.price_t); return res; }
            Give(new ItemCommonDesc { type = (int)RewardType.Reward_Pack_TCBox, v1 = box.tcbox_idx, v2 = 1 }, res.assetsUpdates);
            return res;
        }

        /// <summary>The skins, a term skin's seconds counted down to now (one for good keeps int.MaxValue).</summary>
        List<SkinInfo> Skins()
        {
            int passed = (int)(DateTime.UtcNow - skinsCounted).TotalSeconds;
            skinsCounted = skinsCounted.AddSeconds(passed);
            foreach (SkinInfo skin in account.skin_list.Where(s => s.remainsec < int.MaxValue)) skin.remainsec -= passed;
            return account.skin_list;
        }

        /// <summary>A league skin: its price taken; a term skin lasts its hours, another for good.</summary>
        public Response_Skin_Buy Skin_Buy(Request_Skin_Buy req)
        {
            var res = new Response_Skin_Buy();
            CPShopDesc row = League().cp_shop.FirstOrDefault(p => p.idx == req.idx);
            if (row == null) { res.rt = (int)ErrorCode.NoneExistsSkin; return res; }
            SkinInfo owned = Skins().FirstOrDefault(p => p.idx == req.idx);
            if (owned != null && owned.remainsec > 0) { res.rt = (int)ErrorCode.SkinTermExistence; return res; }
            if (!Pay(row.price_t, row.price_a, res.assetsUpdates)) { res.rt = (int)Short(row.price_t); return res; }
            account.skin_list.RemoveAll(p => p.idx == req.idx);
            res.skin = new SkinInfo { idx = row.idx, type = row.skin_type, remainsec = row.isTerm ? row.term_hour * 3600L : int.MaxValue };
            account.skin_list.Add(res.skin);
            return res;
        }

        /// <summary>Puts an owned skin on its slot, in place of another of its kind, or takes it off.</summary>
        public Response_Skin_Wear Skin_Wear(Request_Skin_Wear req)
        {
            var res = new Response_Skin_Wear();
            if (!Skins().Any(p => p.idx == req.idx && p.remainsec > 0)) { res.rt = (int)ErrorCode.NoneExistsSkin; return res; }
            List<SkinDeckData.SkinSlot> slots = account.skin_deck_info.skinSlots;
            slots.RemoveAll(p => p.idx == req.idx || (req.bWear && p.type == req.type));
            if (req.bWear) slots.Add(new SkinDeckData.SkinSlot { type = req.type, idx = req.idx });
            res.skin_deck_info = account.skin_deck_info;
            res.skin_list = account.skin_list;
            return res;
        }

        public Response_Purchase_Prepare Purchase_Prepare(Request_Purchase_Prepare req)
        {
            long sequence = purchases.Keys.DefaultIfEmpty(0).Max() + 1;
            purchases[sequence] = req;
            return new Response_Purchase_Prepare { sequence = sequence };
        }

        /// <summary>A paid store purchase with its receipt gives its package or gems.</summary>
        public Response_Purchase_Success Purchase_Success(Request_Purchase_Success req)
        {
            var res = new Response_Purchase_Success { sequence = req.sequence };
            Request_Purchase_Prepare bought;
            if (string.IsNullOrEmpty(req.receipt) || !purchases.TryGetValue(req.sequence, out bought)) { res.rt = (int)ErrorCode.Shop_InvalidRecipt; return res; }
            purchases.Remove(req.sequence);
            PackageProduct package = shop.thePackageList.FirstOrDefault(p => p.SICODE == bought.sicode);
            CommonProduct gem = shop.theCommon_GemList.FirstOrDefault(p => p.SICODE == bought.sicode);
            if (package != null)
            {
                GivePackage(package, res.assetsUpdates);
                res.package = Package(bought.sicode);
            }
            else if (gem != null)
                Give(gem.itm, res.assetsUpdates);
            else
                res.rt = (int)ErrorCode.Shop_InvalidGoods;
            return res;
        }

        public Response_Purchase_Cancel Purchase_Cancel(Request_Purchase_Cancel req)
        {
            purchases.Remove(req.sequence);
            return new Response_Purchase_Cancel { sequence = req.sequence };
        }

        /// <summary>
        /// A search is recorded; unless cancelled or searched again, it finds a match and its room
        /// is played, both sides at full HP and no die forced.
        /// </summary>
        public Response_GameMatch_Find GameMatch_Find(Request_GameMatch_Find req)
        {
            finding = (GameMode)req.rMD;
            myHP = opponentHP = 100;
            cheatLeft = cheatRight = 0;
            var search = new System.Threading.Tasks.Task(() => PlayRoom(req.rMD));
            playing = search.Id;
            search.Start();
            return new Response_GameMatch_Find { rMD = req.rMD };
        }

        /// <summary>
        /// The room: the match, then its parts in order. The board part is a short fixed order of
        /// notices: fortresses built and upgraded on the board's fortress tiles (1: attack, 4:
        /// attack and heal), the fortress cannon both ways, the opponent's crew skill, a power
        /// change, a capture, the boss reward, an event card, a free move, and a fortress destroyed.
        /// </summary>
        void PlayRoom(int mode)
        {
            System.Threading.Thread.Sleep((int)(matchSeconds * 1000));
            if (!Step(new Notice_GameMatch { rMD = mode, rID = 1 })) return;
            foreach (string part in room.Split(','))
            {
                if (part == "board") Board();
                if (part == "captain") Captain();
                if (part == "siege") Siege();
            }
        }

        /// <summary>
        /// Sends a notice of the room, then waits a step; false once the room is over: its search
        /// cancelled or searched again, or its connection closed.
        /// </summary>
        bool Step(object notice)
        {
            if (push == null || finding == null || System.Threading.Tasks.Task.CurrentId != playing) return false;
            push(notice);
            System.Threading.Thread.Sleep((int)(roomStepSeconds * 1000));
            return true;
        }

        void Board()
        {
            long me = account.accPrimeIf.uid;
            object[] script =
            {
                new Notice_ReplyFortressBuildAsk_Build { who = me, whereTileIdx = 1, lv = 1 },
                new Notice_ReplyFortressBuildAsk_Build { who = opponent, whereTileIdx = 4, lv = 1 },
                new Notice_ReplyFortressBuildAsk_Build { who = me, whereTileIdx = 1, lv = 2 },
                new Notice_FortressAttackInvader { target = new TurnGameEntity { type = DLL_Common.Enums.GameRoom.TurnGameEntityType.Captain, idx = me }, fortress = new FortressDesc { tileidx = 4, owner = opponent, lv = 1 } },
                new SNotice_SEN_PopUpCannon { who = opponent, fortidx = 1 },
                new Notice_CrewSkillUse { who = opponent, cidx = 101, lv = 2 },
                new Notice_FortressPowerChange { tileidx = 1, power = 12 },
                new Notice_FortressCapture { tileidx = 4, who = me },
                new Notice_BossReward { who = me, medal = 1 },
                new Notice_EventCard { who = me, evtidx = 1 },
                new Notice_FreeMove { who = me },
                new Notice_FortressDestroy { tileidx = 1 },
            };
            foreach (object notice in script)
                if (!Step(notice)) return;
        }

        /// <summary>A die of a roll: the one the cheat panel forces, for this roll only, or a random one.</summary>
        int Die(ref int cheat)
        {
            int die = cheat > 0 ? cheat : rand.Next(1, 7);
            cheat = 0;
            return die;
        }

        /// <summary>Waits for the player's roll, or its time and a second more.</summary>
        void WaitRoll()
        {
            rolled.Wait(TimeSpan.FromSeconds(combatSeconds + 1));
            rolled.Reset();
        }

        /// <summary>
        /// The captains meet: the loser of the roll loses ten HP for each point it lost by; a
        /// tie hurts nobody.
        /// </summary>
        void Captain()
        {
            long me = account.accPrimeIf.uid;
            rolled.Reset();
            if (!Step(new Notice_RollCombatDiceForCaptainCombatAsk { who = me, timeout = combatSeconds })) return;
            WaitRoll();
            if (push == null) return;
            int mine = Die(ref cheatLeft), theirs = Die(ref cheatRight), dmg = 10 * Math.Abs(mine - theirs);
            if (mine < theirs) myHP -= dmg;
            if (mine > theirs) opponentHP -= dmg;
            Step(new Notice_ReplyCaptainCombatAsk_Battle
            {
                giver = new CombatSide { uid = me, curHP = myHP },
                receiver = new CombatSide { uid = opponent, curHP = opponentHP },
                giver_dice = new CombatDice { nums = { mine }, ResultNo = mine },
                receiver_dice = new CombatDice { nums = { theirs }, ResultNo = theirs },
                totdmg = dmg,
            });
        }

        /// <summary>
        /// The player lands on the opponent's fortress on tile 5: paying the toll takes it from the
        /// wallet; fighting rolls against the fortress, and only the besieger can be hurt.
        /// </summary>
        void Siege()
        {
            long me = account.accPrimeIf.uid;
            answered.Reset();
            if (!Step(new Notice_ReplyFortressBuildAsk_Build { who = opponent, whereTileIdx = 5, lv = 1 })) return;
            if (!Step(new Notice_SiegeWarAsk { who = me, tile = 5, toll = siegeToll })) return;
            answered.Wait(TimeSpan.FromSeconds(30));
            if (siegeFight != true || push == null) return;
            rolled.Reset();
            if (!Step(new Notice_RollCombatDiceForSiegeWarAsk { who = me, tile = 5, timeout = combatSeconds })) return;
            WaitRoll();
            if (push == null) return;
            int mine = Die(ref cheatLeft), fort = Die(ref cheatRight), dmg = 10 * Math.Abs(mine - fort);
            if (mine < fort) myHP -= dmg;
            Step(new Notice_ReplySiegeWarAsk_Battle
            {
                giver = new CombatSide { uid = me, curHP = myHP },
                receiver = new CombatSide { uid = opponent, curHP = opponentHP },
                giver_dice = new CombatDice { nums = { mine }, ResultNo = mine },
                receiver_dice = new CombatDice { nums = { fort }, ResultNo = fort },
                totdmg = dmg,
            });
        }

        public Response_RollCombatDice RollCombatDice(Request_RollCombatDice req)
        {
            rollsAsked++;
            rolled.Set();
            return new Response_RollCombatDice();
        }

        /// <summary>Fight the fortress, or pay its toll from the wallet's gold.</summary>
        public Response_SiegeWarAnswer SiegeWarAnswer(Request_SiegeWarAnswer req)
        {
            var res = new Response_SiegeWarAnswer { bFight = req.bFight };
            siegeFight = req.bFight;
            if (!req.bFight && !Pay(RewardType.Reward_FC_Gold, siegeToll, res.assetsUpdates))
                res.rt = (int)ErrorCode.NotEnoughAsset_Gold;
            answered.Set();
            return res;
        }

        /// <summary>The cheat panel forces a die of the next roll.</summary>
        public Response_SetCheatDice SetCheatDice(Request_SetCheatDice req)
        {
            if (req.bLeft) cheatLeft = req.value; else cheatRight = req.value;
            return new Response_SetCheatDice { left = cheatLeft, right = cheatRight };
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
