// Stand-in for the game's server: one player's state, seeded from player.json, and a handler for
// each request (a method taking that Request_ class), which changes the state and says what changed.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DLL_Common.Constraints;
using DLL_Common.Enums;
using DLL_Common.Protocol;
using DLL_Common.Protocol.Lobby;
using DLL_Common.UserAssets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public class PlayerState
    {
        /// <summary>What check-in answers: the player's profile, wallet, decks, skins and dice.</summary>
        public Response_CheckIn account = new Response_CheckIn();

        public static PlayerState Load(string file)
        {
            return JsonConvert.DeserializeObject<PlayerState>(File.ReadAllText(file));
        }

        /// <summary>Runs the handler of the named request under the state's lock.</summary>
        public object Handle(string name, JObject body)
        {
            MethodInfo handler = GetType().GetMethods().FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.Name == name);
            if (handler == null)
                return new ResponseHeader { rt = (int)ErrorCode.NAProtocol, rt_if = name };
            object request = body.ToObject(handler.GetParameters()[0].ParameterType);
            lock (this)
                return JObject.FromObject(handler.Invoke(this, new[] { request })).ToObject(handler.ReturnType);
        }

        static void Spend(FinanceAsset asset, long amount)
        {
            long free = Math.Min(asset.free_cur, amount);
            asset.free_cur -= free;
            asset.paid_cur -= amount - free;
        }

        public Response_CheckIn CheckIn(Request_CheckIn req)
        {
            account.srvTime = DateTime.UtcNow;
            return account;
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
