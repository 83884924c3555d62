// Issue 8, section A: ink, the daily bonus and its video, the rewarded-video button, banners and interstitials, billing.
using System;
using System.Reflection;
using NurieHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection("server")]
    public class ShopTests : GameTest
    {
        static DataManager Dm => GameObject.Find("DataManager").GetComponent<DataManager>();

        static bool Shown(string path) => GameObject.Find(path) != null;

        /// <summary>The host's `click PATH` command: the tap, then a simulated second.</summary>
        void Click(string path)
        {
            Assert.True(Shell.Click(path), "click " + path);
            Engine.Run(Shell.AfterCommandSeconds);
        }

        [Fact]
        public void TheDailyBonusStampsOnceADayAndTheNextDayAgain()
        {
            Load(Scenes.Title);
            Engine.Run(2f);
            Assert.True(Shown("titleCanvas/dailyBonusSheet"));
            Assert.Equal(5, Dm.GetTotalInkNumFunc());
            Assert.Equal(1, Dm.GetDailyBonusStampNumFunc(0));
            Assert.Equal("005", Find<Text>("titleCanvas/inkManager/inkText").text);
            Click("dailyBonusSheet/btnClose");
            Assert.False(Shown("titleCanvas/dailyBonusSheet"));

            // The same day: no second stamp; the button shows the sheet as it is.
            Restart();
            Load(Scenes.Title);
            Assert.False(Shown("titleCanvas/dailyBonusSheet"));
            Assert.Equal(1, Dm.GetDailyBonusStampNumFunc(0));
            Click("btnDailyBonus");
            Assert.True(Shown("titleCanvas/dailyBonusSheet"));
            Assert.Equal(5, Dm.GetTotalInkNumFunc());

            // The next day: the second stamp, an illustration for the special gallery.
            Dm.SetLastPlayAppDateFunc(DateTime.Now.AddDays(-1));
            Restart();
            Load(Scenes.Title);
            Assert.True(Shown("titleCanvas/dailyBonusSheet"));
            Assert.Equal(2, Dm.GetDailyBonusStampNumFunc(0));
            Assert.True(Dm.GetUnLockSpecialNurieNum(10002));
            Assert.Equal(5, Dm.GetTotalInkNumFunc());
            AssertNoErrors();
        }

        [Fact]
        public void TheDailyBonusVideoGivesInkAndTheThirdViewClosesItUntilTheNextServerDay()
        {
            Load(Scenes.Title);
            // The video opens from the day after the first start (the stored day of the last full set of views).
            Dm.SetLastInkShowAdMovieDateFunc(DateTime.Now.AddDays(-2));
            Dm.SetCntViewDayAdMovieFunc(1);
            Click("dailyBonusSheet/btnClose");
            Click("btnDailyBonus");
            Engine.Run(2f);
            Assert.True(Find<Image>("dailyBonusSheet/btnDailyAdMovie").enabled);

            Click("dailyBonusSheet/btnDailyAdMovie");
            Assert.Equal(6, Dm.GetTotalInkNumFunc());
            Assert.Equal(2, Dm.GetCntViewDayAdMovieFunc());
            Assert.False(Shown("titleCanvas/dailyBonusSheet"));
            Click("dialogGetInkFromAdMovie(Clone)/btnClose");
            Assert.Equal("006", Find<Text>("titleCanvas/inkManager/inkText").text);

            // The third view of the day stores the server day: the button stays hidden until the next one.
            Click("btnDailyBonus");
            Engine.Run(2f);
            Click("dailyBonusSheet/btnDailyAdMovie");
            Assert.Equal(7, Dm.GetTotalInkNumFunc());
            Assert.Equal(0, Dm.GetCntViewDayAdMovieFunc());
            Assert.True(Math.Abs((Dm.GetLastInkShowAdMovieDateFunc() - DateTime.UtcNow).TotalHours) < 10);
            Click("btnDailyBonus");
            Engine.Run(2f);
            Assert.False(Find<Image>("dailyBonusSheet/btnDailyAdMovie").enabled);
            Assert.False(Shell.Click("dailyBonusSheet/btnDailyAdMovie"));
            Assert.Equal(7, Dm.GetTotalInkNumFunc());
            AssertNoErrors();
        }

        [Fact]
        public void TheAdButtonsVideoGivesInkAndCountsDownItsViews()
        {
            Load(Scenes.Title);
            Dm.SetTotalInkNumFunc(3);
            Click("btnStart");
            Engine.Run(6f);
            Assert.Equal("2", Find<Text>("bgCanvas/btnAdMovie/cntText").text);
            // Its refill clock is set from the server's time (seconds since 1970, read as Japan time).
            DateTime japan = DateTime.UtcNow.AddHours(9);
            Assert.InRange(Dm.GetCheckDateTimeFunc("CanAdMovieCnt"), japan.AddMinutes(-5), japan.AddMinutes(5));

            Click("bgCanvas/btnAdMovie");
            Assert.True(Shown("bgCanvas/DialogRoot/DialogShowAdMovie"));
            Click("DialogShowAdMovie/btnYes");
            Assert.Equal(4, Dm.GetTotalInkNumFunc());
            Assert.Equal("1", Find<Text>("bgCanvas/btnAdMovie/cntText").text);
            Assert.Contains(UnityEngine.Analytics.Analytics.Log, l => l.Contains("reward_ad_movie"));

            // Closing the reward shows the stars, the new count and, the first time, the ink explanation.
            Click("dialogGetInkFromAdMovie(Clone)/btnClose");
            Assert.True(Shown("ParticleManager/ShowAdMovieParticleRoot/StarsInk"));
            Assert.Equal("004", Find<Text>("bgCanvas/inkManager/inkText").text);
            Assert.True(Shown("bgCanvas/DialogRoot/DialogInkExplain"));
            Assert.True(Dm.GetIsFirstDialogInkExplainFunc());

            // The views left stay counted down (refills come with server time).
            Engine.Run(6f);
            Assert.Equal("1", Find<Text>("bgCanvas/btnAdMovie/cntText").text);
            Click("DialogInkExplain/btnNo");
            Click("bgCanvas/btnAdMovie");
            Click("DialogShowAdMovie/btnYes");
            Engine.Run(6f);
            Assert.Equal("0", Find<Text>("bgCanvas/btnAdMovie/cntText").text);
            Assert.Equal(5, Dm.GetTotalInkNumFunc());
            Click("bgCanvas/btnAdMovie");
            Assert.False(Shown("bgCanvas/DialogRoot/DialogShowAdMovie"));
            AssertNoErrors();
        }

        /// <summary>Marks a store product paid, as only a test may (the billing stand-in answers unpaid otherwise).</summary>
        static void MarkPaidForTest(string productId)
        {
            var paid = (System.Collections.Generic.HashSet<string>)typeof(UM_InAppPurchaseManager)
                .GetField("paidForTests", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            paid.Add(productId);
        }

        static bool BannerShown => UM_AdManager.Banners.ContainsValue(true);

        [Fact]
        public void BannerAndEveryThirdGalleryVisitsInterstitialStayWhenTheRemoveAdsPurchaseIsUnpaid()
        {
            Load(Scenes.Title);
            Assert.True(BannerShown);
            for (int visit = 1; visit <= 3; visit++)
            {
                Click("btnStart");
                Assert.Equal(visit == 3 ? 1 : 0, UM_AdManager.InterstitialsShown);
                Click("btnBack");
            }

            Click("titleCanvas/btnPurchaseAd");
            Click("DialogNoAdsExplain/btnYes");
            Assert.Contains("Purchase purchaseAd -> failed 1", UM_InAppPurchaseManager.Log);
            Assert.False(Dm.GetIsPurchasedUnlockAdFunc());
            Assert.False(Shown("purchaseWaitGO"));
            Assert.True(Shown("titleCanvas/btnPurchaseAd"));
            Engine.Run(21f);
            Assert.True(BannerShown);
        }

        [Fact]
        public void APaidRemoveAdsPurchaseHidesTheBannerAndEndsInterstitials()
        {
            Load(Scenes.Title);
            MarkPaidForTest("purchaseAd");
            Click("titleCanvas/btnPurchaseAd");
            Click("DialogNoAdsExplain/btnYes");

            Assert.True(Dm.GetIsPurchasedUnlockAdFunc());
            Assert.False(BannerShown);
            Assert.True(Shown("titleCanvas/DialogRoot/DialogPurchaseComplete(Clone)"));
            Assert.False(Shown("titleCanvas/btnPurchaseAd"));
            for (int visit = 1; visit <= 3; visit++)
            {
                Click("btnStart");
                Click("btnBack");
            }
            Assert.Equal(0, UM_AdManager.InterstitialsShown);

            // A new start creates no banner at all.
            Restart();
            Load(Scenes.Title);
            Assert.Empty(UM_AdManager.Banners);
        }

        [Fact]
        public void OwnedProductsAreGrantedAgainWhenBillingConnects()
        {
            MarkPaidForTest("purchaseAd");
            MarkPaidForTest("premiumGallery2");
            Load(Scenes.Title);

            Assert.True(Dm.GetIsPurchasedUnlockAdFunc());
            Assert.Equal(1, Dm.GetUnLockPremiumGalleryNum(2));
            Assert.Equal(0, Dm.GetUnLockPremiumGalleryNum(1));
            Assert.False(BannerShown);
            Assert.False(Shown("titleCanvas/btnPurchaseAd"));
            Assert.Contains(AppsFlyer.Log, l => l.Contains("premiumGallery2"));
        }

        [Fact]
        public void TheInkCountOpensItsExplanationWhoseYesOpensTheTutorial()
        {
            Load(Scenes.Title);
            Click("dailyBonusSheet/btnClose");
            Assert.False(Shown("titleCanvas/DialogRoot/DialogInkExplain"));
            Click("titleCanvas/inkManager");
            Assert.True(Shown("titleCanvas/DialogRoot/DialogInkExplain"));
            Click("DialogInkExplain/btnYes");
            Assert.Equal(Scenes.Tutorial, ActiveScene);
            AssertNoErrors();
        }

        [Fact]
        public void APaidPremiumPurchaseRecordsTheLevelAndItsSuccessDialogReopensTheGallery()
        {
            Load(Scenes.Title);
            MarkPaidForTest("premiumGallery1");
            Click("btnStartPremium");
            Click("bgCanvas/bottom/btnPurchaseBig");
            Click("DialogUnLockPremiumGallery/root/btnPurchase");

            Assert.Equal(1, Dm.GetUnLockPremiumGalleryNum(1));
            Assert.False(Shown("ManagerRootGO/PurchaseManager/DialogPurchaseFailed"));
            Click("PremiumGalleryRoot/DialogUnLockPremiumGallerySuccess/btnClose");
            Assert.Equal(Scenes.SelectStage, ActiveScene);
            Assert.False(Shown("bgCanvas/bottom/btnPurchaseBig"));
            Assert.True(Shown("bgCanvas/Scroll View/Viewport/Content/stage20001/stageName"));
            AssertNoErrors();
        }

        [Fact]
        public void AfterTheLastSheetThereIsNoStampAndNoSheetButton()
        {
            Load(Scenes.Title);
            Dm.SetDailyBonusSheetNumFunc(65);
            Dm.SetLastPlayAppDateFunc(DateTime.Now.AddDays(-1));
            int ink = Dm.GetTotalInkNumFunc();

            Restart();
            Load(Scenes.Title);
            Assert.False(Shown("titleCanvas/dailyBonusSheet"));
            Assert.False(Shown("titleCanvas/btnDailyBonus"));
            Assert.Equal(ink, Dm.GetTotalInkNumFunc());
            AssertNoErrors();
        }
    }
}
