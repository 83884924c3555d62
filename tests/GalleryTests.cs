// Issue 8, section C: the galleries, their pages and stage cards, playing and unlocking stages, the gallery's dialogs.
using NurieHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Shares the "server" collection with AccountTests, so the two classes' tests never run in
    /// parallel.
    /// </summary>
    [Collection("server")]
    public class GalleryTests : GameTest
    {
        /// <summary>
        /// This is the path prefix of the selection scene's stage cards. Each card is a child named
        /// "stage" followed by its stage number, e.g. Cards + "stage41".
        /// </summary>
        const string Cards = "bgCanvas/Scroll View/Viewport/Content/";

        [Fact]
        public void SpecialAndPremiumGalleriesBuildTheirPages()
        {
            Load(Scenes.Title);
            // Unlocks special stages 10002 to 10011, ten in all; stage 10001 is still expected on
            // its page below without being unlocked here.
            for (int n = 10002; n <= 10011; n++)
            {
                DM.SetUnLockSpecialNurieNum(n, 1);
            }
            // btnStart2 opens the special gallery on the page with the collaboration card 40006;
            // btnGallery2's page holds 30001.
            Click("btnStart2");
            Assert.True(Shown(Cards + "stage40006"));
            Click("btnGallery2");
            Assert.True(Shown(Cards + "stage30001"));
            // The stages fall on two pages: btnGallery3 holds 10001 through 10010, and btnGallery4
            // holds only 10011, with no fifth page button after it.
            Click("btnGallery4");
            Assert.True(Shown(Cards + "stage10011"));
            Assert.False(Shown(Cards + "stage10010") || Shown("btnGallery5"));
            Click("btnGallery3");
            Assert.True(Shown(Cards + "stage10001") && Shown(Cards + "stage10010"));
            // The page opened last is saved for "specialGellery" as 2 after btnGallery3, one less
            // than the button's number.
            Assert.Equal(2, DM.GetLastPlayGalleryNum("specialGellery"));

            Click("btnBack");
            Click("btnStartPremium");
            Assert.True(Shown(Cards + "stage20001") && Shown(Cards + "stage20010"));
            // A premium level not yet unlocked shows cards without names. Its tab carries a lock
            // icon, and the large purchase button is shown.
            Assert.False(Shown(Cards + "stage20001/stageName"));
            Assert.True(Shown("btnGallery1/iconLockImg"));
            Assert.True(Shown("bgCanvas/bottom/btnPurchaseBig"));
            // The premium tabs stop before btnGallery10; btnGallery9 is the one the ninth-level
            // test opens.
            Assert.False(Shown("btnGallery10"));
            AssertNoErrors();
        }

        [Fact]
        public void ACollaborationStageOfTheSpecialGalleryIsMarkedPlayed()
        {
            Load(Scenes.Title);
            Click("btnStart2");
            // Playing collaboration card 40006 marks only that collaboration played, not 30001. It
            // sets both gallery flags and records 40006 as the last stage played.
            Click(Cards + "stage40006/stageImg");
            Assert.Equal(Scenes.Game, ActiveScene);
            Assert.True(DM.GetPlayCollaborationFunc(40006));
            Assert.False(DM.GetPlayCollaborationFunc(30001));
            Assert.True(StatusManager.IsCaldevanGallery && StatusManager.IsSpecialGallery);
            Assert.Equal(40006, DM.GetLastPlayStageNum());
        }

        [Fact]
        public void StageCardsShowTheirBadgesAndATapPlaysTheStage()
        {
            Load(Scenes.Title);
            DataManager dm = DM;
            // Stage 1 is cleared with a 75 s best, stage 2 is in progress, stage 3 is untouched,
            // and stage 4 is cleared with a recoverable clear image, giving four different card
            // states.
            dm.SetIsStageClearFunc(1, 1);
            dm.SetStageClearBestTimeFunc(1, 75f);
            dm.SetNuriePlayingStatusFunc(2, 1);
            dm.SetIsStageClearFunc(4, 1);
            dm.SetCanRecoveryNurieClearImageGenFunc(4, 1);
            // An 8×8 PNG saved as nurieClearImg1.png in the persistent data folder is what the
            // stage 1 card is expected to load; the sprite width of 8 checked below confirms it.
            var thumb = new Texture2D(8, 8);
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(Application.persistentDataPath, "nurieClearImg1.png"), thumb.EncodeToPNG());
            Click("btnStart");

            // The 75 seconds are written as hours, minutes and seconds: 00:01:15.
            Assert.Equal("00:01:15", TextAt(Cards + "stage1/bestTimeText"));
            Assert.Equal(8, Find<Image>(Cards + "stage1/stageImg").sprite.texture.width);
            Assert.True(Shown(Cards + "stage1/stageBG2") && Shown(Cards + "stage1/btnColorEdit"));
            Assert.True(Shown(Cards + "stage2/brushImg") && Shown(Cards + "stage2/txtChallengeImg"));
            Assert.False(Shown(Cards + "stage3/bestTimeText") || Shown(Cards + "stage3/btnColorEdit") || Shown(Cards + "stage3/brushImg"));
            // Only stage 4, flagged recoverable above, gets the recovery button, and stage 1 does
            // not, even though it has a saved image.
            Assert.True(Shown(Cards + "stage4/btnRecoveryClearImage"));
            Assert.False(Shown(Cards + "stage1/btnRecoveryClearImage"));

            // Page 14 holds illustration requests; page 5 locks even stages behind a video.
            Click("btnGallery14");
            Assert.True(Shown(Cards + "stage131/txtRequest"));
            Click("btnGallery5");
            // On the video-locked even stage 42 the name button exists but its background is
            // hidden, while odd stage 41 shows its background.
            Assert.NotNull(Find<Button>(Cards + "stage42/stageName"));
            Assert.False(Shown(Cards + "stage42/nameBG"));
            Assert.True(Shown(Cards + "stage41/nameBG"));

            // A tap on an unlocked card's image loads the Game scene for that stage and records it
            // as the last played.
            Click(Cards + "stage41/stageImg");
            Assert.Equal(Scenes.Game, ActiveScene);
            Assert.Equal(41, DM.GetLastPlayStageNum());
            Assert.Equal("Game", StatusManager.NowScene);
        }

        [Fact]
        public void AVideoUnlocksAnAdLockedStageAndPlaysIt()
        {
            Load(Scenes.Title);
            // Gallery number 4 opens the page of btnGallery5, where stage 42 sits behind a video.
            // This matches the special gallery's 2 for btnGallery3.
            DM.SetLastPlayGalleryNum("normal", 4);
            Click("btnStart");

            Click(Cards + "stage42/stageImg");
            Assert.True(Shown("bgCanvas/DialogRoot/dialogAdMovieNurie"));
            // Agreeing to the video unlocks stage 42 and logs the unlock_nurie_ad_movie analytics
            // event, then goes straight to the Game scene.
            Click("dialogAdMovieNurie/btnYes");

            Assert.Equal(Scenes.Game, ActiveScene);
            Assert.True(DM.GetIsShowedAdMovieFunc(42));
            Assert.Equal(42, DM.GetLastPlayStageNum());
            Assert.Contains(UnityEngine.Analytics.Analytics.Log, l => l.Contains("unlock_nurie_ad_movie"));
        }

        [Fact]
        public void OneInkUnlocksColourEditAndItsReplayStartsTheStageAfresh()
        {
            Load(Scenes.Title);
            DM.SetIsStageClearFunc(1, 1);
            DM.SetIsStageClearFunc(2, 1);
            DM.SetTotalInkNumFunc(0);
            Click("btnStart");

            // With no ink the card's button opens the shortage notice.
            Click(Cards + "stage2/btnColorEdit");
            Assert.True(Shown("bgCanvas/DialogRoot/dialogShortageInkNum"));
            Assert.False(Shown("bgCanvas/DialogRoot/dialogUnlcokColorEdit"));
            Click("dialogShortageInkNum/btnClose");
            Assert.False(Shown("bgCanvas/DialogRoot/dialogShortageInkNum"));

            // With exactly one ink the unlock goes through and leaves 0, shown as 000. Only stage
            // 1 is unlocked, although stage 2 is cleared too.
            DM.SetTotalInkNumFunc(1);
            Click(Cards + "stage1/btnColorEdit");
            Click("dialogUnlcokColorEdit/btnYes");
            Assert.Equal(0, DM.GetTotalInkNumFunc());
            Assert.True(DM.GetUnLockColorEditNurieNum(1));
            Assert.False(DM.GetUnLockColorEditNurieNum(2));
            Assert.Equal("000", TextAt("bgCanvas/inkManager/inkText"));
            Assert.True(Shown("bgCanvas/DialogRoot/dialogUnlcokColorEditEnd"));
            Assert.True(Shown("ParticleManager/GameClearParticleRoot/StarsBlue"));

            // The reset start plays stage 1 afresh: its clear flag goes back to 0 as the Game
            // scene loads.
            Click("dialogUnlcokColorEditEnd/btnResetStart");
            Assert.Equal(Scenes.Game, ActiveScene);
            Assert.Equal(0, DM.GetIsStageClearFunc(1));
            Assert.Equal(1, DM.GetLastPlayStageNum());
        }

        [Fact]
        public void APremiumLevelIsNotBoughtUnpaidButOpensFor150Ink()
        {
            Load(Scenes.Title);
            // 160 ink covers the 150 this level costs, leaving 10 after the unlock below.
            DM.SetTotalInkNumFunc(160);
            Click("btnStartPremium");

            // A tap on a locked premium card stays in the selection scene and opens the unlock
            // dialog, which names the level and shows both the price and the ink cost.
            Click(Cards + "stage20001/stageImg");
            Assert.Equal(Scenes.SelectStage, ActiveScene);
            const string dialog = "bgCanvas/DialogRoot/PremiumGalleryRoot/DialogUnLockPremiumGallery";
            Assert.Equal("Premium Gallery 1を\n解禁しますか？", TextAt(dialog + "/root/textExplain"));
            Assert.Equal("¥240", TextAt(dialog + "/root/btnPurchase/Text"));
            Assert.Equal("150個", TextAt(dialog + "/root/btnUseInk/TextInkNum"));

            // The store answers unpaid: the failure dialog, the level stays locked.
            Click(dialog + "/root/btnPurchase");
            Assert.Contains("Purchase premiumGallery1 -> failed 1", UM_InAppPurchaseManager.Log);
            Assert.True(Shown("ManagerRootGO/PurchaseManager/DialogPurchaseFailed"));
            Assert.False(Shown("purchaseWaitGO"));
            Assert.Equal(0, DM.GetUnLockPremiumGalleryNum(1));

            Click(dialog + "/root/btnUseInk");
            Assert.True(Shown("PremiumGalleryRoot/DialogUseInkConfirmation"));
            // The confirmation shows the balance at the time it opens, 160.
            Assert.Equal("所持：160個", TextAt("DialogUseInkConfirmation/textHasInkVal"));
            Click("DialogUseInkConfirmation/btnYes");
            Assert.Equal(10, DM.GetTotalInkNumFunc());
            Assert.Equal(1, DM.GetUnLockPremiumGalleryNum(1));
            Assert.False(Shown("DialogUseInkConfirmation"));

            // Closing the success dialog keeps the scene with the level now open: names are shown,
            // the lock icon and purchase button are gone, and a tap plays the stage.
            Click("PremiumGalleryRoot/DialogUnLockPremiumGallerySuccess/btnClose");
            Assert.Equal(Scenes.SelectStage, ActiveScene);
            Assert.True(Shown(Cards + "stage20001/stageName"));
            Assert.False(Shown("btnGallery1/iconLockImg") || Shown("bgCanvas/bottom/btnPurchaseBig"));
            Click(Cards + "stage20001/stageImg");
            Assert.Equal(Scenes.Game, ActiveScene);
        }

        [Fact]
        public void TheNinthPremiumLevelCosts300AndTooLittleInkShowsTheShortage()
        {
            Load(Scenes.Title);
            // 299 ink is one short of the 300 the ninth level costs, as the dialog below states.
            DM.SetTotalInkNumFunc(299);
            Click("btnStartPremium");
            Click("btnGallery9");
            Assert.True(Shown(Cards + "stage20090"));

            Click("bgCanvas/bottom/btnPurchaseBig");
            Assert.Equal("300個", TextAt("DialogUnLockPremiumGallery/root/btnUseInk/TextInkNum"));
            // Too little ink opens the shortage dialog instead of the confirmation, and the 299
            // stay untouched.
            Click("DialogUnLockPremiumGallery/root/btnUseInk");
            Assert.True(Shown("PremiumGalleryRoot/DialogShortageInk"));
            Assert.False(Shown("PremiumGalleryRoot/DialogUseInkConfirmation"));
            Assert.Equal(299, DM.GetTotalInkNumFunc());

            // The shortage dialog's no-ads button leads to the no-ads explanation, and level 9
            // stays locked.
            Click("DialogShortageInk/root/btnNoAds");
            Assert.True(Shown("PremiumGalleryRoot/DialogNoAdsExplain"));
            Assert.Equal(0, DM.GetUnLockPremiumGalleryNum(9));
            AssertNoErrors();
        }

        [Fact]
        public void TheUnlockDialogShowsTheProductOnceTheStoreHasItAndIsWholeAgainWhenReopened()
        {
            Load(Scenes.Title);
            Click("btnStartPremium");
            const string dialog = "bgCanvas/DialogRoot/PremiumGalleryRoot/DialogUnLockPremiumGallery/root/";
            // The store has not yet listed premiumGallery1 when the dialog opens.
            var products = UM_InAppPurchaseManager.InAppProducts;
            int at = products.FindIndex(p => p.id == "premiumGallery1");
            UM_InAppProduct product = products[at];
            products.RemoveAt(at);
            try
            {
                Click("bgCanvas/bottom/btnPurchaseBig");
                // While the product is missing the dialog shows a loading text. Two seconds after
                // the product is back, the dialog shows the level and the price.
                Assert.Equal("課金アイテムを読み込み中", TextAt(dialog + "textExplain"));
                products.Insert(at, product);
                Engine.Run(2f);
                Assert.Equal("Premium Gallery 1を\n解禁しますか？", TextAt(dialog + "textExplain"));
                Assert.Equal("¥240", TextAt(dialog + "btnPurchase/Text"));
                Click(dialog + "btnPurchase");
                Assert.Contains("Purchase premiumGallery1 -> failed 1", UM_InAppPurchaseManager.Log);

                // Not listed within five seconds: the failure and the quit button. Reopened once it is listed,
                // the dialog offers the purchase again.
                Click("ManagerRootGO/PurchaseManager/DialogPurchaseFailed/btnClose");
                Click(dialog + "btnClose");
                products.RemoveAt(at);
                Click("bgCanvas/bottom/btnPurchaseBig");
                // Six seconds pass the five-second limit, so the purchase button gives way to the
                // quit button.
                Engine.Run(6f);
                Assert.False(Shown(dialog + "btnPurchase"));
                Assert.True(Shown(dialog + "btnAppQuit"));
                Click(dialog + "btnClose");
                products.Insert(at, product);
                // Reopened after the product is back, the dialog drops the quit button and offers
                // the purchase again. That purchase fails a second time, and the level stays
                // locked.
                Click("bgCanvas/bottom/btnPurchaseBig");
                Assert.False(Shown(dialog + "btnAppQuit"));
                Assert.Equal("¥240", TextAt(dialog + "btnPurchase/Text"));
                Click(dialog + "btnPurchase");
                Assert.Equal(2, UM_InAppPurchaseManager.Log.FindAll(l => l == "Purchase premiumGallery1 -> failed 1").Count);
                Assert.Equal(0, DM.GetUnLockPremiumGalleryNum(1));
            }
            finally
            {
                // Puts the product back even when an assertion fails midway, so the list is left
                // as it was found.
                if (!products.Contains(product))
                {
                    products.Insert(at, product);
                }
            }
        }

        [Fact]
        public void TheInkConfirmationNamesTheLevelAndBalanceOfEachOpening()
        {
            Load(Scenes.Title);
            DM.SetTotalInkNumFunc(300);
            Click("btnStartPremium");
            Engine.Run(6f);
            Click("bgCanvas/bottom/btnPurchaseBig");
            Click("DialogUnLockPremiumGallery/root/btnUseInk");
            // The first confirmation names level 1 and the 300 ink held; its No unlocks nothing.
            Assert.Equal("Premium Gallery 1を", TextAt("DialogUseInkConfirmation/textGalleryName"));
            Assert.Equal("所持：300個", TextAt("DialogUseInkConfirmation/textHasInkVal"));
            Click("DialogUseInkConfirmation/btnNo");

            // A rewarded video adds an ink; then the second level's page offers the second product.
            Click("bgCanvas/btnAdMovie");
            Click("DialogShowAdMovie/btnYes");
            // The "(Clone)" suffix marks a dialog copied at run time; its path must include it.
            Click("dialogGetInkFromAdMovie(Clone)/btnClose");
            Click("DialogInkExplain/btnNo");
            Click("btnGallery2");
            Click("bgCanvas/bottom/btnPurchaseBig");
            Click("DialogUnLockPremiumGallery/root/btnUseInk");
            Assert.Equal("Premium Gallery 2を", TextAt("DialogUseInkConfirmation/textGalleryName"));
            // 301 is the 300 set above plus the ink from the video.
            Assert.Equal("所持：301個", TextAt("DialogUseInkConfirmation/textHasInkVal"));
            Click("DialogUseInkConfirmation/btnYes");
            Assert.Equal(1, DM.GetUnLockPremiumGalleryNum(2));
            Assert.Equal(0, DM.GetUnLockPremiumGalleryNum(1));
            // Unlocking level 2 for 150 leaves 301 - 150 = 151, and level 1 stays locked.
            Assert.Equal(151, DM.GetTotalInkNumFunc());
            AssertNoErrors();
        }

        /// <summary>Back in the gallery right after a clear (the flags a clear in the Game scene leaves), as from the Game's back button.</summary>
        void ReturnAfterClear(int stage, float clearTime, float bestTime)
        {
            // The gallery is opened only after all of these are set, so it opens with the flags a
            // clear leaves.
            DM.SetIsStageClearFunc(stage, 1);
            DM.SetLastPlayStageNum(stage);
            DM.SetIsPlayClearEffectFunc(stage, 1);
            StatusManager.TmpStageClearTime = clearTime;
            StatusManager.TmpStageClearBestTime = bestTime;
            StatusManager.IsShowDialogColorEditAnnounce = true;
            // Shell.Click returns whether the tap was taken, and the assertion stops the helper if
            // btnStart did not respond. OldScene becomes "Game" only after the click and before
            // the engine runs, so the time that follows passes with the Game recorded as the
            // previous scene.
            Assert.True(Shell.Click("btnStart"));
            StatusManager.OldScene = "Game";
            Engine.Run(Shell.AfterCommandSeconds);
        }

        [Fact]
        public void AfterAClearTheTimesThenTheAnnounceThenThePushPromptAndCollaborationBannerShow()
        {
            Load(Scenes.Title);
            for (int i = 1; i <= 10; i++)
            {
                // Ten cleared stages would reach the five clears that bring the review prompt, so
                // the review is marked done as it is after the prompt's Yes in the last test.
                DM.SetIsStageClearFunc(i, 1);
            }
            DM.SetIsReviewEndFunc(1);
            // Returns to collaboration stage 30001 with an 80 s clear against a 95 s best.
            ReturnAfterClear(30001, 80f, 95f);

            // One interstitial ad is expected on the return, along with the clear particles and
            // the time dialog. The dialog shows 80 s as 00:01:20 and 95 s as 00:01:35 with the
            // new-record image, and the stage's clear-effect flag is reset to 0 once used.
            Assert.Equal(1, UM_AdManager.InterstitialsShown);
            Assert.True(Shown("ParticleManager/GameClearParticleRoot/StarsYellow"));
            Assert.Equal("00:01:20", TextAt("DialogStageClearTime/txtClearTime"));
            Assert.Equal("00:01:35", TextAt("DialogStageClearTime/txtBestTime"));
            Assert.True(Shown("DialogStageClearTime/_txtImgNewRecord"));
            Assert.Equal(0, DM.GetIsPlayClearEffectFunc(30001));

            // The dialogs come one at a time: closing the times brings the colour-edit announce,
            // counted once, while the push prompt stays hidden.
            Click("DialogStageClearTime/btnClose");
            Assert.True(Shown("bgCanvas/DialogRoot/dialogUnlcokColorEditAnnounce"));
            Assert.Equal(1, DM.GetDspColorEditModeAnnounceCntFunc());
            Assert.False(Shown("bgCanvas/DialogRoot/DialogUsePush"));

            // Closing the announce brings the push prompt, now recorded as shown, together with
            // the collaboration banner for 30001.
            Click("dialogUnlcokColorEditAnnounce/btnClose");
            Assert.True(Shown("bgCanvas/DialogRoot/DialogUsePush"));
            Assert.True(DM.GetIsFirstShowDialogUsePushFunc());
            Assert.True(Shown("bgCanvas/DialogRoot/DialogCollaboration30001(Clone)"));

            // Each of the two closes on its Yes, and the Yes to push turns push on.
            Click("DialogUsePush/btnYes");
            Assert.True(DM.GetUsePushFunc());
            Assert.False(Shown("bgCanvas/DialogRoot/DialogUsePush"));
            Click("DialogCollaboration30001(Clone)/btnYes");
            Assert.False(Shown("bgCanvas/DialogRoot/DialogCollaboration30001(Clone)"));
            AssertNoErrors();
        }

        [Fact]
        public void FiveClearsBringTheReviewPromptOnceAndItsYesOpensTheStore()
        {
            Load(Scenes.Title);
            for (int i = 1; i <= 4; i++)
            {
                DM.SetIsStageClearFunc(i, 1);
            }
            // Four clears do not bring the review prompt.
            Click("btnStart");
            Assert.False(Shown("bgCanvas/DialogRoot/DialogReview"));

            // Clearing stage 12 makes the fifth clear, and after a restart the gallery shows the
            // prompt.
            DM.SetIsStageClearFunc(12, 1);
            Restart();
            Load(Scenes.Title);
            Click("btnStart");
            Assert.True(Shown("bgCanvas/DialogRoot/DialogReview"));
            // Its Yes opens a store page and sets the review-end flag to 1, so the next start
            // shows no prompt.
            Click("DialogReview/btnYes");
            Assert.Contains(Application.OpenedUrls, u => u.StartsWith("https://play.google.com/store/apps/details?id="));
            Assert.Equal(1, DM.GetIsReviewEndFunc());

            Restart();
            Load(Scenes.Title);
            Click("btnStart");
            Assert.False(Shown("bgCanvas/DialogRoot/DialogReview"));
            AssertNoErrors();
        }
    }
}
