// Issue 7: the Title's managers, version check, sound/push/language settings, cache clear, links, tweet, AUSP and collaboration jobs.
using System;
using NurieHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Helpers shared by the Title and account tests: the settings dialog's path, opening the account dialog
    /// and typing through the host's Shell.</summary>
    public abstract class TitleJobTest : GameTest
    {
        /// <summary>
        /// Path prefix of the Title's settings dialog; its buttons can only be found after
        /// btnTitleSetting has been clicked.
        /// </summary>
        protected const string Setting = "titleCanvas/TitleSettingRoot/DialogTitleSetting/root/";

        /// <summary>
        /// Needs the Title loaded; the settings dialog is opened first because the account button
        /// sits inside it.
        /// </summary>
        protected void OpenAccount()
        {
            Click("btnTitleSetting");
            Click(Setting + "btnAccount");
        }

        protected void Type(string path, string text)
        {
            // The path and the text are joined with one space into a single line for Shell.Type,
            // which returns false when it cannot type; the failure message names the path.
            Assert.True(Shell.Type(path + " " + text), "cannot type into " + path);
        }
    }

    /// <summary>
    /// Same collection as the stage tests, so these tests do not run alongside them.
    /// </summary>
    [Collection("server")]
    public class TitleAccountTests : TitleJobTest
    {
        [Fact]
        public void TitleStartPlaysItsMusicAndReportsTheStart()
        {
            Load(Scenes.Title);

            // The title music is looked up through SoundManager.CurrentBGMName rather than written
            // out here.
            Assert.Contains("PlaySound " + SoundManager.CurrentBGMName, DarkTonic.MasterAudio.MasterAudio.Log);
            Assert.Contains("StartTracking", SA.Analytics.Google.Manager.Log);
            Assert.Contains("screen Title", SA.Analytics.Google.Manager.Log);
            Assert.Contains(AppsFlyer.Log, e => e.StartsWith("init "));
            Assert.Contains(AppsFlyer.Log, e => e.StartsWith("trackRichEvent play_title"));
            Assert.Contains(UnityEngine.Analytics.Analytics.Log, e => e.StartsWith("play_title"));
            Assert.True(Shown("DailyBonusManager"));
            // The release title asks for the release version file; the development test below
            // expects the dev one instead.
            Assert.Contains(WWW.RequestLog, u => u.Contains("/game/unity/nurie/version_android.json"));
            // In the release title the Unity logger stays off.
            Assert.False(Debug.unityLogger.logEnabled);
            Assert.Equal("Japanese", StatusManager.LanguageStr);
            AssertNoErrors();
        }

        [Fact]
        public void ANewerServerVersionAsksForAnUpdateAndAMinorRiseCannotBeClosed()
        {
            // The real version is kept and put back in finally, so later tests see it even if an
            // assertion here throws.
            string version = Application.Version;
            try
            {
                // The server holds 2.2.8: from 2.1.9 the minor number rose (forced update).
                Application.Version = "2.1.9";
                Load(Scenes.Title);
                Assert.True(Shown("titleCanvas/DialogVerUp"));
                // A minor rise gives a dialog without a close button, so OK is the only way out.
                Assert.False(Shown("titleCanvas/DialogVerUp/btnClose"));
                // The dialog text, line break included, is compared exactly.
                Assert.Equal("新しいバージョンがリリースされました。\nバージョンアップしてください。", TextAt("titleCanvas/DialogVerUp/Text"));
                Click("titleCanvas/DialogVerUp/btnOK");
                // OK records the store page in Application.OpenedUrls.
                Assert.Contains("https://play.google.com/store/apps/details?id=com.example.game.nuriepuzzle", Application.OpenedUrls);

                // From 2.2.5 only the last number rose: the dialog can be closed, and a resume checks again.
                Restart();
                Application.Version = "2.2.5";
                Load(Scenes.Title);
                Click("titleCanvas/DialogVerUp/btnClose");
                Assert.False(Shown("titleCanvas/DialogVerUp"));
                // The resume command runs the version check again, so the dialog that was closed
                // comes back.
                Shell.Execute("resume");
                Assert.True(Shown("titleCanvas/DialogVerUp"));

                Restart();
                // A version equal to the server's gets no dialog.
                Application.Version = "2.2.8";
                Load(Scenes.Title);
                Assert.False(Shown("titleCanvas/DialogVerUp"));
                AssertNoErrors();
            }
            finally
            {
                Application.Version = version;
            }
        }

        [Fact]
        public void AnOlderVersionsPlayerPrefsValuesMoveIntoTheSaveFilesOnTheFirstStart()
        {
            // An update over a version that kept its values in PlayerPrefs only: music off, 42 ink.
            PlayerPrefs.SetInt("isPlayBGM", 0);
            // Both old values are set before the first Load, so they are read on the very first
            // start.
            PlayerPrefs.SetInt("totalInkNum", 42);
            Load(Scenes.Title);
            Assert.DoesNotContain(DarkTonic.MasterAudio.MasterAudio.Log, e => e.StartsWith("PlaySound"));
            // 42 ink from PlayerPrefs plus 5 from the daily bonus gives 47.
            Assert.Equal(42 + 5, DM.GetTotalInkNumFunc()); // and the first daily bonus stamp

            // The next start reads them from the save files, not from PlayerPrefs.
            PlayerPrefs.SetInt("isPlayBGM", 1);
            PlayerPrefs.SetInt("totalInkNum", 0);
            Restart();
            Load(Scenes.Title);
            Assert.Equal(0, DM.GetIsPlayBGMFunc());
            // The counter shows 47 padded to three digits: the 0 now in PlayerPrefs is ignored,
            // and this second start adds no further bonus.
            Assert.Equal("047", TextAt("titleCanvas/inkManager/inkText"));
            AssertNoErrors();
        }

        [Fact]
        public void TheFirstStartClearsTheBundleCacheAndStoresTheVersion()
        {
            Load(Scenes.Title);

            // After the first start the cache-clear check for "2.1.0" returns true.
            Assert.True(DM.GetCacheClearFunc("2.1.0"));
            // The version stored in the save data matches Application.version.
            Assert.Equal(Application.version, DM.GetSaveMyAppVersionFun());
            AssertNoErrors();
        }

        [Fact]
        public void SettingsTogglesSaveSoundAndPushAndSwapTheirLabels()
        {
            Load(Scenes.Title);
            Click("btnTitleSetting");
            // One click on each of the three buttons: music and click sounds go from on to off,
            // and push goes from off to on.
            Click(Setting + "btnBGM");
            Click(Setting + "btnSE");
            Click(Setting + "btnPush");

            Assert.Equal(0, DM.GetIsPlayBGMFunc());
            Assert.Equal(0, DM.GetIsPlaySEFunc());
            Assert.True(DM.GetUsePushFunc());
            Assert.Contains("OFF", TextAt(Setting + "btnBGM/Text"));
            Assert.Contains("OFF", TextAt(Setting + "btnSE/Text"));
            // The push label, spaces included, is compared exactly.
            Assert.Equal("通知        ON", TextAt(Setting + "btnPush/Text"));
            // The restore button stays hidden in this dialog.
            Assert.False(Shown(Setting + "btnRestore"));
            Click(Setting + "btnClose");
            Assert.False(Shown("DialogTitleSetting"));

            // A new start keeps them: no title music, no click sound, and the dialog shows the saved states.
            Restart();
            Load(Scenes.Title);
            // No sound at all after the restart, not even the title music.
            Assert.DoesNotContain(DarkTonic.MasterAudio.MasterAudio.Log, e => e.StartsWith("PlaySound"));
            Click("btnTitleSetting");
            Assert.Contains("OFF", TextAt(Setting + "btnBGM/Text"));
            Assert.Equal("通知        ON", TextAt(Setting + "btnPush/Text"));
            AssertNoErrors();
        }

        [Fact]
        public void GalleryButtonsPickTheirGalleryAndReportTheSceneChange()
        {
            Load(Scenes.Title);
            Click("btnStart2");
            Assert.Equal(Scenes.SelectStage, ActiveScene);
            Assert.True(StatusManager.IsSpecialGallery);
            // The AppsFlyer event has to name both the scene left and the scene entered.
            Assert.Contains(AppsFlyer.Log, e => e.StartsWith("trackRichEvent change_scene") && e.Contains("Title") && e.Contains("SelectStage"));

            Click("btnBack");
            // Going back and picking the other gallery sets its flag and clears the special
            // gallery's flag.
            Click("btnCaldevanGallery");
            Assert.True(StatusManager.IsCaldevanGallery);
            Assert.False(StatusManager.IsSpecialGallery);
            AssertNoErrors();
        }

        [Fact]
        public void TheDevelopmentTitleUsesDevEndpointsAndTurnsTheUnityLoggerOn()
        {
            // WithDebugRoot is static, so finally puts it back even when an assertion throws.
            Scenes.WithDebugRoot = true;
            try
            {
                Load(Scenes.Title);
                Assert.Contains(WWW.RequestLog, u => u.Contains("/nurie/dev/version_android.json"));
                // The release version file must not be requested at all when the debug root is
                // present.
                Assert.DoesNotContain(WWW.RequestLog, u => u.Contains("/game/unity/nurie/version_android.json"));
                Assert.True(Debug.unityLogger.logEnabled);
                AssertNoErrors();
            }
            finally
            {
                Scenes.WithDebugRoot = false;
            }
        }

        [Fact]
        public void TheSimpleSettingPanelTogglesSoundAndPushWithSpritesAndEvents()
        {
            Load(Scenes.Title);
            // The simple panel stays hidden until its button is clicked.
            Assert.False(Shown("SimpleSettingRoot"));
            Click("btnSimpleSetting");
            Click("SimpleSettingRoot/btnBGM");
            Click("SimpleSettingRoot/btnSE");
            Click("SimpleSettingRoot/btnPush");

            Assert.Equal(0, DM.GetIsPlayBGMFunc());
            Assert.Equal(0, DM.GetIsPlaySEFunc());
            Assert.True(DM.GetUsePushFunc());
            // The buttons show their state through sprite names rather than text.
            Assert.Equal("btnBGMOff", Find<Image>("SimpleSettingRoot/btnBGM").sprite.name);
            Assert.Equal("btnPushOn", Find<Image>("SimpleSettingRoot/btnPush").sprite.name);
            // Each toggle also reports a Google Analytics event and an AppsFlyer event.
            Assert.Contains("event btnClick/btnBgmOff/Title/1", SA.Analytics.Google.Manager.Log);
            Assert.Contains(AppsFlyer.Log, e => e.StartsWith("trackRichEvent set_bgm") && e.Contains("off"));
            Assert.Contains(AppsFlyer.Log, e => e.StartsWith("trackRichEvent se_set"));
            Assert.Contains(AppsFlyer.Log, e => e.StartsWith("trackRichEvent set_push_notification") && e.Contains("on"));

            // A second click turns the music back on and plays the current title music at once.
            Click("SimpleSettingRoot/btnBGM");
            Assert.Equal(1, DM.GetIsPlayBGMFunc());
            Assert.Equal("btnBGMOn", Find<Image>("SimpleSettingRoot/btnBGM").sprite.name);
            Assert.Contains("PlaySound " + SoundManager.CurrentBGMName, DarkTonic.MasterAudio.MasterAudio.Log);
            Click("SimpleSettingRoot/btnClose");
            Assert.False(Shown("SimpleSettingRoot"));
            AssertNoErrors();
        }

        [Fact]
        public void SwitchingToEnglishReloadsTheTitleWithEnglishTextsAndSprites()
        {
            Load(Scenes.Title);
            Click("btnTitleSetting");
            Assert.Equal("設定", TextAt(Setting + "textTitle"));
            // One click switches the language and reloads the Title.
            Click(Setting + "btnLanguage");

            Assert.Equal("English", DM.GetLanguageFunc());
            Assert.Equal(Scenes.Title, ActiveScene);
            // In English the start button and background carry these sprites; after switching back
            // to Japanese the start button has no sprite.
            Assert.Equal("btnStart", Find<Image>("titleCanvas/btnStart").sprite.name);
            Assert.Equal("titleBG", Find<Image>("titleCanvas/titleBG").sprite.name);
            Click("btnTitleSetting");
            Assert.Equal("Setting", TextAt(Setting + "textTitle"));
            Assert.Equal("Account(Login)", TextAt(Setting + "btnAccount/Text"));
            Assert.Equal("Language", TextAt(Setting + "btnLanguage/Text1"));
            Assert.Equal("EN", TextAt(Setting + "btnLanguage/Text2"));

            // The choice lasts over a new start, and the button switches back.
            Restart();
            Load(Scenes.Title);
            // The language is read back from the save files after the restart.
            Assert.Equal("English", StatusManager.LanguageStr);
            Click("btnTitleSetting");
            Click(Setting + "btnLanguage");
            Assert.Equal("Japanese", DM.GetLanguageFunc());
            Assert.Null(Find<Image>("titleCanvas/btnStart").sprite);
            AssertNoErrors();
        }

        [Fact]
        public void DialogsShowTheTextsTheirLocalisationSetsInJapaneseThenInEnglish()
        {
            // The account dialog and the login dialog it opens, from the Title's settings.
            void AccountAndLoginSay(string login, string idPlaceholder)
            {
                OpenAccount();
                Assert.Contains("DialogAccount/textLogin1: " + login, Shell.Show());
                Click("DialogAccount/btnLogin");
                Assert.Contains("DialogLogin/textIDPlaceholder: " + idPlaceholder, Shell.Show());
            }

            Load(Scenes.Title);
            AccountAndLoginSay("ログイン", "IDを入力してください");
            // The login dialog is closed so the next clicks reach the Title's buttons.
            Click("DialogLogin/btnClose");

            Click("btnTitleSetting");
            Click(Setting + "btnLanguage");
            AccountAndLoginSay("Login", "Enter id.");

            // A dialog localised at its start, in the gallery.
            Click("DialogLogin/btnClose");
            Click("btnStart");
            // Clicking the ink counter in the gallery opens the ink explanation dialog, localised
            // in English by now.
            Click("inkManager");
            Assert.Contains("DialogInkExplain/txtExplainCacheClear: Rainbow color ink has been cleared", Shell.Show());
            AssertNoErrors();
        }

        [Fact]
        public void CacheClearAsksThenClearsTheDownloadedBundles()
        {
            Load(Scenes.Title);
            Click("btnTitleSetting");
            Click(Setting + "btnCacheClear");
            // Asking the cache-clear question closes the settings dialog.
            Assert.False(Shown("DialogTitleSetting"));
            // Answering No closes the question and leaves the cache alone.
            Click("DialogCacheClear/btnNo");
            Assert.False(Shown("DialogCacheClear"));

            // Opening a stage downloads its bundles into the cache.
            Click("btnStart");
            Click("bgCanvas/Scroll View/Viewport/Content/stage1/stageImg");
            // Two seconds of engine time let the stage's bundles download.
            Engine.Run(2f);
            Assert.Equal(Scenes.Game, ActiveScene);
            Click("ToolCanvas/root/btnBack");
            Click("btnBack");
            // The cache is non-empty before clearing, so the zero afterwards shows that the clear
            // removed the downloads.
            Assert.True(Caching.spaceOccupied > 0);
            Click("btnTitleSetting");
            Click(Setting + "btnCacheClear");
            Click("DialogCacheClear/btnYes");
            Assert.True(Shown("DialogCacheClearAfter"));
            Assert.Equal(0, Caching.spaceOccupied);
            // Clearing also leaves no shown Download Manager object.
            Assert.False(Shown("Download Manager"));
            Click("DialogCacheClearAfter/btnClose");
            Assert.False(Shown("DialogCacheClearAfter"));
            AssertNoErrors();
        }

        [Fact]
        public void InquiryAndLinkButtonsOpenTheirAddresses()
        {
            Load(Scenes.Title);
            Click("btnTitleSetting");
            Click(Setting + "btnInquiry");
            Click(Setting + "btnTermsOfUse");

            // OpenedUrls keeps the order of the clicks: the inquiry mail first, the terms page
            // second.
            string mail = Application.OpenedUrls[0];
            // The subject is percent-escaped with Uri.EscapeDataString, and the body follows after
            // "&body=".
            Assert.StartsWith("mailto:support@example.com?subject=" + Uri.EscapeDataString("【お問い合わせ】塗り絵パズル") + "&body=", mail);
            Assert.Contains(Uri.EscapeDataString(" Application.version : " + Application.version), mail);
            Assert.Equal(Scenes.TermsUrl, Application.OpenedUrls[1]);
            // The Google Analytics event label is matched exactly as logged.
            Assert.Contains("event btnClick/btnRecomend/Android/1", SA.Analytics.Google.Manager.Log);
            Assert.Contains(AppsFlyer.Log, e => e.StartsWith("trackRichEvent btn_jump_url") && e.Contains("terms.html"));
            AssertNoErrors();
        }

        [Fact]
        public void IllustrationRequestLogsInToTwitterAndComposesTheRequest()
        {
            Load(Scenes.Title);
            Click("btnIllustRequest");

            // A Twitter login is recorded, and exactly one tweet is composed.
            Assert.Contains("LogIn", TwitterKit.Unity.Twitter.Log);
            string tweet = Assert.Single(TwitterKit.Unity.Twitter.Composed);
            // Only the fixed start and end of the tweet are checked, each marked off by a "|".
            Assert.StartsWith("【】をリクエスト！|", tweet);
            Assert.EndsWith("|#塗り絵パズル #イラストリクエスト https://app.example/request", tweet);
            AssertNoErrors();
        }

        [Fact]
        public void TheAuspEntryPopsItsDialogAndCloseRemovesIt()
        {
            Load(Scenes.Title);
            Click("btnTitleSetting");
            Click(Setting + "btnAUSP");

            Assert.False(Shown("DialogTitleSetting"));
            // Opening the AUSP dialog closes settings, and its animeRoot stands at full scale.
            Assert.Equal(Vector3.one, GameObject.Find("DialogAUSP(Clone)/animeRoot").transform.localScale);
            Click("DialogAUSP(Clone)/animeRoot/btnClose");
            Assert.False(Shown("DialogAUSP(Clone)"));
            AssertNoErrors();
        }

        [Fact]
        public void OutsideTheCollaborationPeriodItsButtonGoesAndCaldevanShowsNewUntilCleared()
        {
            Load(Scenes.Title);
            // One extra second of engine time before the Title's buttons are checked.
            Engine.Run(1f);

            Assert.False(Shown("titleCanvas/btnBelledexGallery"));
            Assert.True(Find<Image>("titleCanvas/btnCaldevanGallery/imgNew").enabled);
            // Outside the period, no Belledex intro dialog is created either.
            Assert.Null(UnityEngine.Object.FindObjectOfType<DialogIntroBelledex>());

            // Marking stage 40004 as cleared hides Caldevan's new mark on the next start.
            DM.SetIsStageClearFunc(40004, 1);
            Restart();
            Load(Scenes.Title);
            Assert.False(Find<Image>("titleCanvas/btnCaldevanGallery/imgNew").enabled);
            AssertNoErrors();
        }

        [Fact]
        public void TheCollaborationEntryShowsWhileACollaborationStageIsUnplayed()
        {
            Load(Scenes.Title);
            // The collaboration entry opens the special gallery.
            Click("titleCanvas/btnStart2Collaboration");
            Assert.True(StatusManager.IsSpecialGallery);

            // With only 40006 marked as played the entry still shows; once 30001 is marked as
            // well, it is gone.
            DM.SetPlayCollaborationFunc(40006, 1);
            Restart();
            Load(Scenes.Title);
            Assert.True(Shown("titleCanvas/btnStart2Collaboration"));
            DM.SetPlayCollaborationFunc(30001, 1);
            Restart();
            Load(Scenes.Title);
            Assert.False(Shown("titleCanvas/btnStart2Collaboration"));
            AssertNoErrors();
        }

        [Fact]
        public void TheCollaborationDeepLinkUnlocksItsGalleryOnce()
        {
            Load(Scenes.Title);
            // The first open sends the URL percent-escaped and the second sends it plain; after
            // both, one unlock dialog exists.
            OpenUrl(Uri.EscapeDataString("nuriepuzzle://belledexcollaboration2"));

            Assert.True(DM.GetBelledexUnlockGalleryFunc2());
            // Exactly one object may have a name starting with DialogUnlockBelledex, so repeating
            // the deep link must not pop a second dialog.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<GameObject>(), g => g.name.StartsWith("DialogUnlockBelledex"));
            Assert.Equal(Vector3.one, Find<Transform>("DialogUnlockBelledex(Clone)/animeRoot").localScale);
            OpenUrl("nuriepuzzle://belledexcollaboration2");
            Assert.Single(UnityEngine.Object.FindObjectsOfType<GameObject>(), g => g.name.StartsWith("DialogUnlockBelledex"));
            Click("DialogUnlockBelledex(Clone)/animeRoot/btnClose");
            Assert.False(Shown("DialogUnlockBelledex(Clone)"));
            AssertNoErrors();
        }

        [Fact]
        public void EveryPageOpenGetsTheOtherAppsAnswer()
        {
            Load(Scenes.Title);
            var answers = new System.Collections.Generic.List<string>();

            // Each page open hands over a callback, and the next answer received goes to it as
            // "key: value" lines joined by line breaks; two rounds show that each open gets its
            // own answer, in order.
            SchemeController.PageOpen("otherapp://ask", answers.Add);
            SchemeController.UrlReceive("nuriepuzzle://answer?Name=Hana&Age=7");
            SchemeController.PageOpen("otherapp://ask", answers.Add);
            SchemeController.UrlReceive("nuriepuzzle://answer?Name=Mio&Age=9");

            Assert.Equal(new[] { "Name: Hana\nAge: 7", "Name: Mio\nAge: 9" }, answers);
            AssertNoErrors();
        }

        [Fact]
        public void TheTitleCanvasMatchesWidthOnTallScreensAndHeightOnWideOnes()
        {
            try
            {
                Load(Scenes.Title);
                // At the default screen size the scaler matches width fully (0), and the canvas
                // renders through the main camera.
                Assert.Equal(0f, Find<CanvasScaler>("titleCanvas").matchWidthOrHeight);
                Assert.Equal(Find<Camera>("Main Camera"), Find<Canvas>("titleCanvas").worldCamera);

                Restart();
                // At 800 by 1280 the scaler matches height fully (1); Screen.Reset in finally
                // restores the size for later tests.
                Screen.SetSize(800, 1280);
                Load(Scenes.Title);
                Assert.Equal(1f, Find<CanvasScaler>("titleCanvas").matchWidthOrHeight);
                AssertNoErrors();
            }
            finally
            {
                Screen.Reset();
            }
        }

        [Fact]
        public void ClosingTheClearTimeOfACollaborationStageShowsItsBanner()
        {
            Load(Scenes.Title);
            // The last played stage and its clear-effect flag are saved on the first start, so the
            // restarted gallery reads them from the save files.
            DM.SetLastPlayStageNum(30001);
            DM.SetIsPlayClearEffectFunc(30001, 1);

            // Back in the gallery right after clearing stage 30001.
            Restart();
            // Setting the old scene to Game makes the gallery load as if returning from a stage,
            // which shows the clear-time dialog.
            StatusManager.OldScene = "Game";
            Load(Scenes.SelectStage);
            Click("DialogStageClearTime/btnClose");

            // Closing the clear time of stage 30001 pops that stage's banner under the gallery's
            // DialogRoot.
            Assert.True(Shown("bgCanvas/DialogRoot/DialogCollaboration30001(Clone)"));
            Click("DialogCollaboration30001(Clone)/btnYes");
            Assert.False(Shown("DialogCollaboration30001(Clone)"));
            AssertNoErrors();
        }

        /// <summary>The host's `openurl`: what Android's UrlReceiver.java sends when another app opens the game's URL scheme.</summary>
        void OpenUrl(string data) => Shell.Execute("openurl " + data);
    }
}
