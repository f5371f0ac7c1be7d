/*
 * Package shop products and corners. A PackageProduct extends the shop identity with order and
 * pack-type properties, bundle and prefab names, expiry data, its included items, a purchase
 * counter and a price. PackageCorner pairs one product with refresh times, and the stable and
 * unstable corners subclass it without adding members.
 */
using System;
using System.Collections.Generic;

namespace DLL_Common.Shops
{
    using DLL_Common.Enums;
    using DLL_Common.UserAssets;

    public class PackageProduct : ShopItemIDDesc, IPackageType
    {
        public int PK_Order
        {
            get;
            set;
        }

        public ePackType PackType
        {
            get;
            set;
        }

        public string bundle;
        public string imgprefab;
        public int bbid;
        public long leagueseason;
        public int remainSec;
        public DateTime end_dt;
        public float timesec;
        public bool bExpire;

        /// <summary>
        /// itmlist, BCI and price are created eagerly, so a new product has an empty item list and
        /// zeroed counters rather than nulls.
        /// </summary>
        public List<ItemCommonDesc> itmlist = new List<ItemCommonDesc>();
        public BuyCountInfo BCI = new BuyCountInfo();
        public PriceInfo price = new PriceInfo();
    }

    public class CommonProduct : ShopItemIDDesc
    {
        public ItemCommonDesc itm = new ItemCommonDesc();
        public PriceInfo price = new PriceInfo();
    }

    public class UnstablePackageCorner : PackageCorner
    {
    }

    public class StablePackageCorner : PackageCorner
    {
    }

    public class PackageCorner
    {
        public DateTime recentrefresh_dt;
        public DateTime nextrefresh_dt;
        /// <summary>
        /// package is created eagerly, so a new corner never holds a null product.
        /// </summary>
        public PackageProduct package = new PackageProduct();
    }
}
