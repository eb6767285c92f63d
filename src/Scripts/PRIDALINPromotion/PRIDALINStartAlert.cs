/*
 * Shows a promotional alert built from AlertData. Show stores the data and lets SetUp fill the
 * texts and colours. If promotional input is disabled, it also enables promotional interaction on
 * this alert's camera, activates the object and slides CommonParent in. Ads are hidden while the
 * alert is up. Close, and Action, which also opens the alert's url, bring back the ads and banner,
 * then slide the panel out and deactivate it. CanInteract is cleared for the whole of either
 * slide, so clicks during an animation do nothing. SetText and the hex helpers are standalone
 * utilities for wrapping text and parsing colours.
 */
#region PRIDALINLibraries
using PRIDALIN;
using PRIDALIN.Ads;
using PRIDALIN.Utility;
#endregion
#region System
using System;
using System.Collections;
using System.Collections.Generic;
#endregion
#region unityengine
using UnityEngine;
#endregion
#region aislibraries
#endregion

namespace PRIDALIN.Promotion
{
    public class PRIDALINStartAlert : PRIDALINSingleton<PRIDALINStartAlert>
    {
        public TextMesh Title;
        public TextMesh Message;
        public TextMesh No;
        public TextMesh Yes;
        public Renderer TitleRenderer;
        public Renderer ButtonRenderer;
        public Renderer MainBGRenderer;
        public float MaxMessageSize;
        public bool DataLoaded = false;

        public Transform CommonParent;
        public Camera ThisCamera;
        public static PRIDALINStartAlert Instance;
        public PRIDALINPromotionElement AssignedElement;
        public AlertData alertdata;

        bool CanInteract = true;
        bool isFirstTime = true;

        /// <summary>
        /// Runs in the editor whenever gizmos are drawn and fills empty references by child path.
        /// The text and renderer fields are looked up only when Title is unassigned, so setting
        /// Title by hand skips all of them.
        /// </summary>
        void OnDrawGizmos()
        {
            if (ThisCamera == null)
            {
                ThisCamera = transform.FindChild("Camera").GetComponent<Camera>();
            }
            if (CommonParent == null)
            {
                CommonParent = transform.FindChild("CommonParent");
            }
            if (Title == null)
            {
                Title = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_Title_Text").GetComponent<TextMesh>();
                Message = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_Message").GetComponent<TextMesh>();
                No = transform.FindChild("CommonParent").FindChild("Btns").FindChild("PRIDALINStartAlert_No_Btn").FindChild("Label_Text").GetComponent<TextMesh>();
                Yes = transform.FindChild("CommonParent").FindChild("Btns").FindChild("PRIDALINStartAlert_Yes_Btn").FindChild("Label_Text").GetComponent<TextMesh>();
                TitleRenderer = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_UpperPanel").GetComponent<Renderer>();
                ButtonRenderer = transform.FindChild("CommonParent").FindChild("Btns").FindChild("PRIDALINStartAlert_No_Btn").GetComponent<Renderer>();
                MainBGRenderer = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_BG").GetComponent<Renderer>();
            }
        }

        /// <summary>
        /// The first instance becomes Instance; a later one removes only its own component with
        /// Destroy(this), leaving its GameObject in place.
        /// </summary>
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != this)
            {
                Destroy(this);
            }
        }

        // Use this for initialization
        void Start()
        {
            // Hides the alert at once and keeps it across scene loads, so it stays inactive until
            // Show activates it.
            gameObject.SetActive(false);
            DontDestroyOnLoad(gameObject);
            PRIDALINHandling.MakeChildOfPRIDALIN(transform);
        }

        /// <summary>
        /// Puts the panel at y 35 and waits half a second. For one second of scaled time it then
        /// eases toward y 0, using a Lerp factor of deltaTime * 20. At 60 fps that factor is about
        /// 0.33, so each frame closes a third of the remaining distance.
        /// </summary>
        IEnumerator AnimateToShow()
        {
            CanInteract = false;
            Vector3 StartPoint = new Vector3(0, 35, -1.651632f);
            CommonParent.localPosition = StartPoint;
            yield return new WaitForSeconds(0.5f);
            float TimeStarted = Time.time;
            while ((Time.time - TimeStarted) < 1)
            {
                CommonParent.localPosition = Vector3.Lerp(CommonParent.localPosition, new Vector3(0, 0, -1.651632f), Time.deltaTime * 20);
                yield return new WaitForEndOfFrame();
            }
            CanInteract = true;
        }

        public void Close()
        {
            // Ignored while a slide is running, because both coroutines clear CanInteract until
            // they finish.
            if (CanInteract)
            {
                PRIDALINPromotion.Instance.DisablePromotionInteraction();
                PRIDALINAdmanager.Instance.ShowAds(true);

                PRIDALINAdmanager.Instance.ShowBannerAd();
                StartCoroutine(AnimateToHide());
            }
        }

        public void Action()
        {
            if (CanInteract)
            {
                // CanInteract has just been checked, so Close runs fully and starts the hide slide
                // before the url is opened; the url comes from the alertdata field stored by Show.
                Close();
                Debug.Log("Alert yes :" + alertdata.url);
                Application.OpenURL(alertdata.url);
            }
        }

        /// <summary>
        /// Times its one second with realtimeSinceStartup, so the duration ignores timeScale,
        /// though each step still uses deltaTime. It snaps to y 0, eases toward y 30, and only then
        /// deactivates the object.
        /// </summary>
        IEnumerator AnimateToHide()
        {
            CanInteract = false;

            float TimeStarted = Time.realtimeSinceStartup;
            Vector3 StartPoint = new Vector3(0, 0, -1.651632f);
            Vector3 Target = new Vector3(0, 30, -1.651632f);
            CommonParent.localPosition = StartPoint;
            while ((Time.realtimeSinceStartup - TimeStarted) < 1)
            {
                CommonParent.localPosition = Vector3.Lerp(CommonParent.localPosition, Target, Time.deltaTime * 20);
                yield return new WaitForEndOfFrame();
            }

            CanInteract = true;

            gameObject.SetActive(false);
        }
        public void SetUp(AlertData alertData)
        {

            // Title is read from the alertdata field and everything else from the parameter; Show
            // assigns the field before calling SetUp, so both refer to the same data there.
            Title.text = alertdata.gameName;


            No.text = alertData.buttonNoText;
            Yes.text = alertData.buttonYesText;
            // Renames the two label objects to the names of their parent buttons.
            No.name = "PRIDALINStartAlert_No_Btn";
            Yes.name = "PRIDALINStartAlert_Yes_Btn";
            Debug.Log("Alert message : " + alertdata.backGroundMessage);
            // A missing message, or one shorter than 4 characters such as "Hi", falls back to the
            // fixed two-line text.
            if (alertData.backGroundMessage == null || alertData.backGroundMessage.Length < 4)
            {
                Message.text = "FREE for Limited Time!!" + "\n" + "Download Now?";
            }
            else
            {
                try
                {
                    // A line break follows every period, so "Get it now. Free." becomes "Get it
                    // now.\n Free.\n".
                    Message.text = alertData.backGroundMessage.Replace(".", ".\n");

                }
                catch
                {
                    Message.text = "FREE for Limited Time!!" + "\n" + "Download Now?";
                }
            }
            // These write to sharedMaterial, so every object using the same material changes
            // colour. If any assignment throws, the catch sets white text and blue panels, and the
            // background becomes (220/255, 1, 1), about (0.86, 1, 1).
            try
            {
                Title.color = alertData.headerTextColor;
                Yes.color = No.color = alertData.buttonTextColor;
                TitleRenderer.sharedMaterial.color = alertData.headerColor;
                ButtonRenderer.sharedMaterial.color = alertData.buttonColor;
                MainBGRenderer.sharedMaterial.color = alertData.backGroundColor;
                Message.color = alertData.backGroundTextColor;
            }
            catch (Exception e)
            {
                print(e.Message + "," + e.StackTrace);
                Yes.color = Title.color = No.color = Color.white;
                TitleRenderer.sharedMaterial.color = new Color(0, 0f, 1f, 1f);
                ButtonRenderer.sharedMaterial.color = new Color(0, 0f, 1f, 1f);
                MainBGRenderer.sharedMaterial.color = new Color(220 / 255f, 1f, 1f, 1f);
            }
        }



        /// <summary>
        /// Ads are hidden even when the panel is not shown because promotional input is already
        /// enabled. Any exception during setup restores the ads and banner.
        /// </summary>
        public void Show(AlertData alertData)
        {


            try
            {
                alertdata = alertData;
                SetUp(alertData);

                if (PRIDALINPromotion.Instance.IsPromotionalInputDisabled)
                {
                    PRIDALINPromotion.Instance.EnablePromotionalInteraction(ThisCamera);
                    gameObject.SetActive(true);
                    StartCoroutine(AnimateToShow());
                }

                PRIDALINAdmanager.Instance.ShowAds(false);

            }
            catch (Exception e)
            {
                Debug.Log(e.Message + "," + e.StackTrace);
                PRIDALINAdmanager.Instance.ShowAds(true);
                PRIDALINAdmanager.Instance.ShowBannerAd();
            }
        }

        /// <summary>
        /// Wraps the mesh text by rebuilding it word by word and measuring the renderer's width
        /// after each addition. When the width passes TextMaxLength, the word is cut off again and
        /// re-added after a line break. For example, if "Play this" fits but "Play this game" does
        /// not, the result is "Play this \ngame", keeping the trailing space. A first word wider
        /// than the limit ends up after a leading line break.
        /// </summary>
        public void SetText(TextMesh txtMesh, float TextMaxLength)
        {
            string StringValue = txtMesh.text;
            string[] values = StringValue.Split(' ');
            string Modifiedstr = string.Empty;
            for (int word = 0; word < values.Length; word++)
            {
                string s = values[word].Trim();
                if (word == 0)
                {
                    Modifiedstr = values[0];
                    StringValue = Modifiedstr;
                    txtMesh.text = StringValue;
                }

                if (word > 0)
                {
                    Modifiedstr = Modifiedstr + " " + s;
                    StringValue = Modifiedstr;
                    txtMesh.text = StringValue;
                }


                float wscale = txtMesh.GetComponent<Renderer>().bounds.size.x;
                if (wscale > TextMaxLength)
                {
                    Modifiedstr = Modifiedstr.Substring(0, Modifiedstr.Length - s.Length);
                    Modifiedstr = Modifiedstr + "\n" + s;
                    StringValue = Modifiedstr;
                    txtMesh.text = StringValue;
                }
            }
        }

        /// <summary>
        /// Drops the first character, expected to be '#', and uppercases the rest. "#000" is the
        /// only short form handled; other input needs six hex digits. For example, "#FF8000" gives
        /// r = 255/255 = 1, g = 128/255 ≈ 0.502 and b = 0, with alpha left at 1 from Color.white.
        /// </summary>
        Color HexToColor(string Hex)
        {
            Hex = Hex.Substring(1).ToUpper();
            if (Hex == "000")
                return new Color(0, 0, 0, 1);

            string red = Hex.Substring(0, 2);
            string green = Hex.Substring(2, 2);
            string blue = Hex.Substring(4, 2);
            Color color = Color.white;

            color.r = HexToInt(red) / 255.0f;
            color.g = HexToInt(green) / 255.0f;
            color.b = HexToInt(blue) / 255.0f;

            return color;
        }

        int HexToInt(string hex)
        {
            char left = hex[0];
            char right = hex[1];
            return HexDigitToInt(left) * 16 + HexDigitToInt(right);
        }

        int HexDigitToInt(char hexChar)
        {
            if (char.IsDigit(hexChar))
                return int.Parse(hexChar.ToString());
            // Letters are counted from 'A', so 'C' gives 67 + 10 - 65 = 12; this relies on
            // HexToColor having uppercased the string.
            return hexChar + 10 - 'A';
        }
    }
}
