// Stand-in for the maker's ad service (PRIDALIN.Ads): no ads here; it keeps what the scripts told it.
using System;

namespace PRIDALIN.Ads
{
	public class PRIDALINAdmanager
	{
		static PRIDALINAdmanager instance;

		public static PRIDALINAdmanager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PRIDALINAdmanager();
				}
				return instance;
			}
		}

		public event Action onShrinkView;
		public event Action onFullview;
		public bool adsShown;
		public bool bannerShown;

		public void ShowAds(bool show)
		{
			adsShown = show;
		}

		public void ShowBannerAd()
		{
			bannerShown = true;
		}
	}
}
