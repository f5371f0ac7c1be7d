/*
 * Currency wallets. Each FinanceAsset splits a balance into free and paid parts, and a wallet set
 * holds GOLD, GEM and CP entries. The parameterless constructor creates all three, the int
 * overload leaves them null, and the Init methods fill only the entries that are missing.
 */
namespace DLL_Common.UserAssets
{
    public class FinanceAsset
    {
        public long ridx;
        public int fnCode;
        public long free_cur;
        public long paid_cur;

        public long Currency
        {
            // Sum of both parts: 120 free and 30 paid give 150.
            get { return free_cur + paid_cur; }
        }
    }

    public class FinanceAssetWallets
    {
		public FinanceAsset GOLD = null;
		public FinanceAsset GEM = null;
        public FinanceAsset CP = null;

        public FinanceAssetWallets()
        {
            this.InitGoldEntity();
			this.InitGemEntity();
            this.InitCPEntity();
        }

        /// <summary>
        /// The argument value is ignored; choosing this overload is what leaves all three entries
        /// null.
        /// </summary>
        public FinanceAssetWallets(int noinit)
        {
        }
        
        public void InitGoldEntity()
        {
			// Creates the entry only when it is null, so an existing balance survives a repeated
			// call. The three Init methods assign fnCode 1, 2 and 3 respectively.
			if (this.GOLD == null) this.GOLD = new FinanceAsset { fnCode = 1 };
        }
        
		public void InitGemEntity()
        {
			if (this.GEM == null) this.GEM = new FinanceAsset { fnCode = 2 };
        }

        public void InitCPEntity()
        {
            if (this.CP == null) this.CP = new FinanceAsset { fnCode = 3 };
        }
    }
}
