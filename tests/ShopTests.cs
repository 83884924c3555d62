// Issue 8, section A: ink, the daily bonus and its video, the rewarded-video button, banners and interstitials, billing.
using System;
using System.Reflection;
using NurieHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs the tests of one named collection one after another, never in parallel, so these
    /// tests do not overlap while they share static counters, logs, the current culture and the
    /// reflection flags set below.
    /// </summary>
    [Collection("server")]
    public class ShopTests : GameTest
    {
        /// <summary>
        /// Walks one first start, a same-day restart and a next-day restart, checking the stamp
        /// count, the sheet's visibility and the ink after each.
        /// </summary>
        [Fact]
        public void TheDailyBonusStampsOnceADayAndTheNextDayAgain()
        {
            Load(Scenes.Title);
            Engine.Run(2f);
            Assert.True(Shown("titleCanvas/dailyBonusSheet"));
            // The first start stamps the first box and leaves the ink at 5.
            Assert.Equal(5, DM.GetTotalInkNumFunc());
            Assert.Equal(1, DM.GetDailyBonusStampNumFunc(0));
            // The label is expected as three digits, so a count of 5 reads "005" and 6 reads "006"
            // later on.
            Assert.Equal("005", TextAt("titleCanvas/inkManager/inkText"));
            Click("dailyBonusSheet/btnClose");
            Assert.False(Shown("titleCanvas/dailyBonusSheet"));

            // The same day: no second stamp; the button shows the sheet as it is.
            Restart();
            // Restart followed by Load plays a fresh app start on the same calendar day.
            Load(Scenes.Title);
            Assert.False(Shown("titleCanvas/dailyBonusSheet"));
            Assert.Equal(1, DM.GetDailyBonusStampNumFunc(0));
            Click("btnDailyBonus");
            Assert.True(Shown("titleCanvas/dailyBonusSheet"));
            Assert.Equal(5, DM.GetTotalInkNumFunc());

            // The next day: the second stamp, an illustration for the special gallery.
            DM.SetLastPlayAppDateFunc(DateTime.Now.AddDays(-1));
            // The last play date is moved back before the restart, so the next start sees
            // yesterday and stamps again.
            Restart();
            Load(Scenes.Title);
            Assert.True(Shown("titleCanvas/dailyBonusSheet"));
            Assert.Equal(2, DM.GetDailyBonusStampNumFunc(0));
            Assert.True(DM.GetUnLockSpecialNurieNum(10002));
            // Ink stays at 5: the second stamp unlocks illustration 10002 instead of adding ink.
            Assert.Equal(5, DM.GetTotalInkNumFunc());
            AssertNoErrors();
        }

        [Fact]
        public void TheLastPlayDateReadsTheSameAfterTheDeviceLocaleChanges()
        {
            // The culture is kept so the finally block can restore it, whatever the assertions do,
            // and the following tests run under the original culture.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                // Saved under a Korean date format ("2026-12-18 오후 4:43:38"), read after the device switched to English.
                var korean = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
                korean.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
                korean.DateTimeFormat.LongTimePattern = "tt h:mm:ss";
                korean.DateTimeFormat.AMDesignator = "오전";
                korean.DateTimeFormat.PMDesignator = "오후";
                System.Globalization.CultureInfo.CurrentCulture = korean;
                Load(Scenes.Title);
                Engine.Run(2f);
                // The switch to the invariant culture comes after the save and before the read, so
                // the stored text is parsed under a different format than it was written with.
                System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                // Only the date part is compared, so the time of day and any time-zone shift
                // within the day do not matter.
                Assert.Equal(DateTime.Now.Date, DM.GetLastPlayAppDateFunc().Date);
                AssertNoErrors();
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheDailyBonusVideoGivesInkAndTheThirdViewClosesItUntilTheNextServerDay()
        {
            Load(Scenes.Title);
            // The video opens from the day after the first start (the stored day of the last full set of views).
            DM.SetLastInkShowAdMovieDateFunc(DateTime.Now.AddDays(-2));
            DM.SetCntViewDayAdMovieFunc(1);
            Click("dailyBonusSheet/btnClose");
            Click("btnDailyBonus");
            Engine.Run(2f);
            Assert.True(Find<Image>("dailyBonusSheet/btnDailyAdMovie").enabled);

            Click("dailyBonusSheet/btnDailyAdMovie");
            // One view adds one ink and one to the count: 5 → 6 and 1 → 2.
            Assert.Equal(6, DM.GetTotalInkNumFunc());
            Assert.Equal(2, DM.GetCntViewDayAdMovieFunc());
            Assert.False(Shown("titleCanvas/dailyBonusSheet"));
            Click("dialogGetInkFromAdMovie(Clone)/btnClose");
            Assert.Equal("006", TextAt("titleCanvas/inkManager/inkText"));

            // The third view of the day stores the server day: the button stays hidden until the next one.
            Click("btnDailyBonus");
            Engine.Run(2f);
            Click("dailyBonusSheet/btnDailyAdMovie");
            Assert.Equal(7, DM.GetTotalInkNumFunc());
            // The third view resets the count from 2 to 0 instead of reaching 3.
            Assert.Equal(0, DM.GetCntViewDayAdMovieFunc());
            // Under 10 hours from UtcNow, so the check holds whether the stored day is plain UTC
            // or shifted nine hours ahead.
            Assert.True(Math.Abs((DM.GetLastInkShowAdMovieDateFunc() - DateTime.UtcNow).TotalHours) < 10);
            Click("btnDailyBonus");
            Engine.Run(2f);
            Assert.False(Find<Image>("dailyBonusSheet/btnDailyAdMovie").enabled);
            // Shell.Click returns false here, meaning the hidden button takes no click, and the
            // ink stays 7.
            Assert.False(Shell.Click("dailyBonusSheet/btnDailyAdMovie"));
            Assert.Equal(7, DM.GetTotalInkNumFunc());
            AssertNoErrors();
        }

        [Fact]
        public void TheAdButtonsVideoGivesInkAndCountsDownItsViews()
        {
            Load(Scenes.Title);
            // A known ink count of 3 gives the reward below a fixed baseline.
            DM.SetTotalInkNumFunc(3);
            Click("btnStart");
            Engine.Run(6f);
            // Entering the gallery starts the view counter at 2.
            Assert.Equal(2, DM.GetCntNumFunc("CanAdMovieCnt"));
            // Its refill clock is set from the server's time (seconds since 1970, read as Japan time).
            DateTime japan = DateTime.UtcNow.AddHours(9);
            // The ±5 minute window allows for the time the start and the server reply take.
            Assert.InRange(DM.GetCheckDateTimeFunc("CanAdMovieCnt"), japan.AddMinutes(-5), japan.AddMinutes(5));

            Click("bgCanvas/btnAdMovie");
            Assert.True(Shown("bgCanvas/DialogRoot/DialogShowAdMovie"));
            Click("DialogShowAdMovie/btnYes");
            // One accepted video: ink 3 → 4, views left 2 → 1.
            Assert.Equal(4, DM.GetTotalInkNumFunc());
            Assert.Equal(1, DM.GetCntNumFunc("CanAdMovieCnt"));
            Assert.Contains(UnityEngine.Analytics.Analytics.Log, l => l.Contains("reward_ad_movie"));

            // Closing the reward shows the stars, the new count and, the first time, the ink explanation.
            Click("dialogGetInkFromAdMovie(Clone)/btnClose");
            Assert.True(Shown("ParticleManager/ShowAdMovieParticleRoot/StarsInk"));
            Assert.Equal("004", TextAt("bgCanvas/inkManager/inkText"));
            Assert.True(Shown("bgCanvas/DialogRoot/DialogInkExplain"));
            Assert.True(DM.GetIsFirstDialogInkExplainFunc());

            // The views left stay counted down (refills come with server time).
            Engine.Run(6f);
            Assert.Equal(1, DM.GetCntNumFunc("CanAdMovieCnt"));
            Click("DialogInkExplain/btnNo");
            Click("bgCanvas/btnAdMovie");
            Click("DialogShowAdMovie/btnYes");
            Engine.Run(6f);
            // The second view uses the last one: count 0, ink 4 → 5.
            Assert.Equal(0, DM.GetCntNumFunc("CanAdMovieCnt"));
            Assert.Equal(5, DM.GetTotalInkNumFunc());
            Click("bgCanvas/btnAdMovie");
            // With no views left, the button no longer opens the confirmation dialog.
            Assert.False(Shown("bgCanvas/DialogRoot/DialogShowAdMovie"));
            AssertNoErrors();
        }

        /// <summary>The player skips the next Unity Ads video, as only a test may have it (the stand-in plays it to the end otherwise).</summary>
        static void SkipNextVideoForTest()
        {
            // If the private static field is absent, GetField returns null and SetValue throws, so
            // the test fails instead of silently playing the video to the end.
            typeof(UnityEngine.Advertisements.Advertisement)
                .GetField("skipNextForTests", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        }

        [Fact]
        public void ASkippedDailyBonusVideoTakesItsBlackBackgroundAwayAndGivesNoInk()
        {
            Load(Scenes.Title);
            DM.SetLastInkShowAdMovieDateFunc(DateTime.Now.AddDays(-2));
            Click("dailyBonusSheet/btnClose");
            Click("btnDailyBonus");
            Engine.Run(2f);

            SkipNextVideoForTest();
            // True means the click was taken while the button was enabled.
            Assert.True(Shell.Click("dailyBonusSheet/btnDailyAdMovie"));
            // The black background is up while the video runs and must be gone once the command's
            // follow-up time has passed.
            Assert.True(Shown("titleCanvas/blackBG(Clone)"));
            Engine.Run(Shell.AfterCommandSeconds);
            Assert.False(Shown("titleCanvas/blackBG(Clone)"));
            Assert.True(Shown("titleCanvas/dailyBonusSheet"));
            // After the skip, ink stays 5 and the day's view count stays 0, so a skip counts as no
            // view.
            Assert.Equal(5, DM.GetTotalInkNumFunc());
            Assert.Equal(0, DM.GetCntViewDayAdMovieFunc());
            AssertNoErrors();
        }

        [Fact]
        public void EveryClosedInterstitialLoadsTheNextOne()
        {
            Load(Scenes.Title);
            // Six round trips through the gallery, with an interstitial on every third visit, show
            // 2 of them.
            for (int visit = 1; visit <= 6; visit++)
            {
                Click("btnStart");
                Click("btnBack");
            }
            Assert.Equal(2, UM_AdManager.InterstitialsShown);
            // One load at the start, then one after each close.
            Assert.Equal(3, UM_AdManager.Log.FindAll(l => l == "LoadInterstitialAd").Count);
            AssertNoErrors();
        }

        /// <summary>Marks a store product paid, as only a test may (the billing stand-in answers unpaid otherwise).</summary>
        static void MarkPaidForTest(string productId)
        {
            // The private static set is read by reflection, and its product ids are answered as
            // paid.
            var paid = (System.Collections.Generic.HashSet<string>)typeof(UM_InAppPurchaseManager)
                .GetField("paidForTests", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            paid.Add(productId);
        }

        /// <summary>
        /// True when any registered banner is marked visible; an empty dictionary also gives false.
        /// </summary>
        static bool BannerShown => UM_AdManager.Banners.ContainsValue(true);

        [Fact]
        public void BannerAndEveryThirdGalleryVisitsInterstitialStayWhenTheRemoveAdsPurchaseIsUnpaid()
        {
            Load(Scenes.Title);
            Assert.True(BannerShown);
            for (int visit = 1; visit <= 3; visit++)
            {
                Click("btnStart");
                // Visits 1 and 2 show no interstitial; visit 3 shows the first.
                Assert.Equal(visit == 3 ? 1 : 0, UM_AdManager.InterstitialsShown);
                Click("btnBack");
            }

            Click("titleCanvas/btnPurchaseAd");
            Click("DialogNoAdsExplain/btnYes");
            // The log line records the unpaid answer for the remove-ads product.
            Assert.Contains("Purchase purchaseAd -> failed 1", UM_InAppPurchaseManager.Log);
            Assert.False(DM.GetIsPurchasedUnlockAdFunc());
            Assert.False(Shown("purchaseWaitGO"));
            Assert.True(Shown("titleCanvas/btnPurchaseAd"));
            // After 21 more seconds the banner is still up, so nothing after the failed purchase
            // removes it later.
            Engine.Run(21f);
            Assert.True(BannerShown);
        }

        [Fact]
        public void APaidRemoveAdsPurchaseHidesTheBannerAndEndsInterstitials()
        {
            Load(Scenes.Title);
            // Marked paid before the click, so the purchase below succeeds.
            MarkPaidForTest("purchaseAd");
            Click("titleCanvas/btnPurchaseAd");
            Click("DialogNoAdsExplain/btnYes");

            Assert.True(DM.GetIsPurchasedUnlockAdFunc());
            Assert.False(BannerShown);
            Assert.True(Shown("titleCanvas/DialogRoot/DialogPurchaseComplete(Clone)"));
            Assert.False(Shown("titleCanvas/btnPurchaseAd"));
            for (int visit = 1; visit <= 3; visit++)
            {
                Click("btnStart");
                Click("btnBack");
            }
            // With the purchase recorded, three visits that would otherwise reach the third-visit
            // interstitial show none.
            Assert.Equal(0, UM_AdManager.InterstitialsShown);

            // A new start creates no banner at all.
            Restart();
            Load(Scenes.Title);
            // Empty, not merely hidden: no banner is registered at all after a start with the
            // purchase stored.
            Assert.Empty(UM_AdManager.Banners);
        }

        [Fact]
        public void OwnedProductsAreGrantedAgainWhenBillingConnects()
        {
            // Both products are marked before Load, so the ownership check during startup already
            // finds them.
            MarkPaidForTest("purchaseAd");
            MarkPaidForTest("premiumGallery2");
            Load(Scenes.Title);

            Assert.True(DM.GetIsPurchasedUnlockAdFunc());
            // Only the owned level 2 is recorded; level 1 stays 0.
            Assert.Equal(1, DM.GetUnLockPremiumGalleryNum(2));
            Assert.Equal(0, DM.GetUnLockPremiumGalleryNum(1));
            Assert.False(BannerShown);
            Assert.False(Shown("titleCanvas/btnPurchaseAd"));
            // The grant of level 2 is also reported to AppsFlyer under its product id.
            Assert.Contains(AppsFlyer.Log, l => l.Contains("premiumGallery2"));
        }

        [Fact]
        public void TheInkCountOpensItsExplanationWhoseYesOpensTheTutorial()
        {
            Load(Scenes.Title);
            Click("dailyBonusSheet/btnClose");
            Assert.False(Shown("titleCanvas/DialogRoot/DialogInkExplain"));
            // Closing the daily sheet alone does not open the explanation; only the click on the
            // ink count does.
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
            // Purchase path: the gallery's big button, then the unlock dialog's purchase button,
            // with premiumGallery1 already marked paid.
            Click("DialogUnLockPremiumGallery/root/btnPurchase");

            Assert.Equal(1, DM.GetUnLockPremiumGalleryNum(1));
            Assert.False(Shown("ManagerRootGO/PurchaseManager/DialogPurchaseFailed"));
            Click("PremiumGalleryRoot/DialogUnLockPremiumGallerySuccess/btnClose");
            // Closing the success dialog goes back to the stage selection scene, now without the
            // purchase button and with the first premium stage listed.
            Assert.Equal(Scenes.SelectStage, ActiveScene);
            Assert.False(Shown("bgCanvas/bottom/btnPurchaseBig"));
            Assert.True(Shown("bgCanvas/Scroll View/Viewport/Content/stage20001/stageName"));
            AssertNoErrors();
        }

        [Fact]
        public void AfterTheLastSheetThereIsNoStampAndNoSheetButton()
        {
            Load(Scenes.Title);
            DM.SetDailyBonusSheetNumFunc(65);
            // Back from the background, the Title checks its sheet button again.
            Assert.True(Shown("titleCanvas/btnDailyBonus"));
            Shell.Execute("resume");
            Assert.False(Shown("titleCanvas/btnDailyBonus"));
            DM.SetLastPlayAppDateFunc(DateTime.Now.AddDays(-1));
            // The ink is taken before the restart so the last assertion can show that the next-day
            // start added nothing.
            int ink = DM.GetTotalInkNumFunc();

            Restart();
            Load(Scenes.Title);
            Assert.False(Shown("titleCanvas/dailyBonusSheet"));
            Assert.False(Shown("titleCanvas/btnDailyBonus"));
            Assert.Equal(ink, DM.GetTotalInkNumFunc());
            AssertNoErrors();
        }
    }
}
