/*
 * Groups experience deck rows by shop prefab name into sets of deck ids; Optimize must run before
 * TrySelectDeck, which picks a random deck id for a prefab and returns every row with that id, and
 * Valid throws when Optimize found no decks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DLL_Common.Enums;

namespace DLL_DataTables.Bot
{
	public class ExpDeckDatatable
	{
		public List<ExperienceDeck> experiencedeck_list = new List<ExperienceDeck>();
		public List<ExperienceLvDesc> experiencelv_list = new List<ExperienceLvDesc>();

		protected Dictionary<string, HashSet<int>> dic_deck = new Dictionary<string, HashSet<int>>();

		protected bool bOpti = false;
		protected bool bValid = false;

		public void Optimize(){
			if (bOpti)
				return;
			bOpti = true;
			// 캐쉬처리
			foreach (var node in experiencedeck_list) {
				// The HashSet keeps each deck id once per prefab, so repeated rows do not raise
				// its draw chance.
				if (!dic_deck.ContainsKey (node.shop_prefeb_name)) 
					dic_deck.Add (node.shop_prefeb_name, new HashSet<int>());
				if (!dic_deck [node.shop_prefeb_name].Contains (node.deck))
					dic_deck [node.shop_prefeb_name].Add (node.deck);
			}

			if (dic_deck.Count == 0)
				bValid = true;
		}

		public void Valid(){
			if (bValid)
				throw new Exception ("ExpDeckDatatable Valid");
		}

		public List<ExperienceDeck> TrySelectDeck(string prefab, Random rand){
			if (dic_deck.ContainsKey (prefab)) {
				var deck = dic_deck [prefab];
				int dc = rand.Next (0, deck.Count);
				var deckid = deck.ElementAt (dc);
				return experiencedeck_list.Where (x => x.deck == deckid).ToList ();
			} else {
				// 없다면 그냥 랜덤
				int dc = rand.Next (0, dic_deck.Count);
				// Unknown prefabs draw a random prefab, then a random deck within it; with no
				// prefabs Next(0,0) yields 0 and ElementAt throws.
				var deck = dic_deck.ElementAt (dc);
				dc = rand.Next (0, deck.Value.Count);
				int deck_idx = deck.Value.ElementAt (dc);
				return experiencedeck_list.Where (x => x.deck == deck_idx).ToList ();
			}
		}
	}
}
