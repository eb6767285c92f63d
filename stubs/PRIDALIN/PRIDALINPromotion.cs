// Stand-in for the maker's promotion service (PRIDALIN.Promotion): there is no promotion server, so the
// "more games" textures load only when a caller says so with TexturesLoaded().
using System;
using UnityEngine;

namespace PRIDALIN.Promotion
{
	public class PRIDALINPromotion : MonoBehaviour
	{
		public static PRIDALINPromotion Instance
		{
			get { return FindObjectOfType(typeof(PRIDALINPromotion)) as PRIDALINPromotion; }
		}

		public event Action onLoadedMoreButtonTextures;
		public Renderer moreBtnRenderer;
		public Camera promotionCamera;
		public bool IsPromotionalInputDisabled = true;
		bool texturesLoaded;

		public void SetMoreBtnRenderer(Renderer r)
		{
			moreBtnRenderer = r;
		}

		public bool CanShowMoreBtn()
		{
			return texturesLoaded;
		}

		public void TexturesLoaded()
		{
			texturesLoaded = true;
			if (onLoadedMoreButtonTextures != null)
			{
				onLoadedMoreButtonTextures();
			}
		}

		public void EnablePromotionalInteraction(Camera cam)
		{
			promotionCamera = cam;
			IsPromotionalInputDisabled = false;
		}

		public void DisablePromotionInteraction()
		{
			IsPromotionalInputDisabled = true;
		}
	}

	public class PRIDALINPromotionExtraConfig
	{
		static PRIDALINPromotionExtraConfig instance;

		public static PRIDALINPromotionExtraConfig Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PRIDALINPromotionExtraConfig();
				}
				return instance;
			}
		}

		public AudioClip buttonSound;

		public void SetConfig(AudioClip clip, int value)
		{
			buttonSound = clip;
		}
	}

	public class PRIDALINPromotionElement
	{
	}

	public class AlertData
	{
		public string url, gameName, buttonNoText, buttonYesText, backGroundMessage;
		public Color headerTextColor, buttonTextColor, headerColor, buttonColor, backGroundColor, backGroundTextColor;
	}
}
