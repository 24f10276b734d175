/*
 * Maps each ProductId to its App Store and Google Play product identifiers in a static table built
 * once. GetId returns the first entry with that Id, or null.
 */
using System;
using System.Collections.Generic;

public class IAPHelper {

	static List<ProductIdConf> products;

	static IAPHelper() {
		var list = new List<ProductIdConf>();
        // Only NoAds uses explicit, differing identifiers per store.
        list.Add(new ProductIdConf(ProductId.NoAds, "noAds", "no_ads"));
        list.Add(new ProductIdConf(ProductId.Sombrero));
        list.Add(new ProductIdConf(ProductId.FruitHat));
        list.Add(new ProductIdConf(ProductId.McHelmet));
        list.Add(new ProductIdConf(ProductId.SportSpoiler));
        list.Add(new ProductIdConf(ProductId.MassiveSpoiler));
        list.Add(new ProductIdConf(ProductId.FlamesDecals));
        list.Add(new ProductIdConf(ProductId.RainbowDecals));
		products = list;
	}

	public static ProductIdConf GetId(ProductId id) {
		return products.Find((ProductIdConf f) => f.Id == id);
	}

	public class ProductIdConf {
		public ProductId Id;
		public string Apple;
		public string Google;

		public ProductIdConf(ProductId id, string apple, string google) {
			this.Id = id;
			this.Apple = apple;
			this.Google = google;
		}

		/// <summary>
		/// Both stores use the lowercased enum name, for example FruitHat becomes "fruithat".
		/// </summary>
		public ProductIdConf(ProductId id) {
			this.Id = id;
			Apple = id.ToString().ToLower();
			Google = id.ToString().ToLower();
		}
	}

}
