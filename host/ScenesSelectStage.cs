// The SelectStage scene set-up: the gallery (stage cards and page buttons), its dialogs and managers.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace NurieHost
{
    public static partial class Scenes
    {
        /// <summary>Normal gallery pages: btnGallery1..17 (levels 0..16) and btnGallery50000 (level 17).</summary>
        public const int NormalGalleryPages = 17;

        static void BuildSelectStage()
        {
            var camGo = MainCamera("bgCamera");
            var canvas = Kit.Canvas("bgCanvas");
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(750, 1334);
            Kit.Image("stageSelectBG", canvas);
            Kit.Image("toolBg", canvas);

            // The stage cards' scroll view.
            var scroll = Kit.Ui("Scroll View", canvas);
            // The stage-card scroll view gets an Image and a ScrollRect, and below it the Viewport
            // and Content children; Content is later handed to StageSelectManager both as the root
            // the stage cards go under and as the RectTransform it sizes.
            scroll.AddComponent<Image>();
            scroll.AddComponent<ScrollRect>();
            var viewport = Kit.Ui("Viewport", scroll);
            var content = Kit.Ui("Content", viewport);

            // The gallery page buttons (BtnGameLevel adds its own Button).
            var btnScroll = Kit.Ui("Scroll View btn gallery", canvas);
            // The page-button strip also gets a ScrollRect but no Image; its Content is reached
            // through an unnamed Viewport, since only the Content is needed afterwards.
            btnScroll.AddComponent<ScrollRect>();
            var galleryContent = Kit.Ui("Content", Kit.Ui("Viewport", btnScroll));
            // A HorizontalLayoutGroup on the gallery Content lines the page buttons made by
            // GalleryButton up in one row, in creation order: btnGallery1 to 17, then 50000, 1000
            // and 4000.
            galleryContent.AddComponent<HorizontalLayoutGroup>();
            Kit.Image("selectWaku", canvas);

            var bottom = Kit.Ui("bottom", canvas);
            var ink = Kit.Button("inkManager", canvas).gameObject;
            // The ink counter's Text starts as "000", and InkManager gets that Text in its
            // _inkText field to update.
            Kit.Set(Kit.Add<InkManager>(ink), "_inkText", Kit.Text("inkText", ink, "000"));

            var dialogRoot = Kit.Ui("DialogRoot", canvas);
            var dialogInk = Kit.Ui("DialogInkExplain", dialogRoot);
            var inkDialog = Kit.Add<BtnDialogInkExplain>(dialogInk);
            Kit.Buttons(inkDialog, dialogInk, "btnYes", "btnNo");
            Kit.Localized<DialogInkExplainLocalization>(dialogInk);
            // The ink button opens the explanation dialog, so dialogInk must already exist here;
            // the same button object carries both InkManager and BtnShowDialogInkExplain.
            Kit.Set(Kit.Add<BtnShowDialogInkExplain>(ink), "_dialogInkExplainGO", dialogInk);

            var review = Kit.Ui("DialogReview", dialogRoot);
            Kit.Ui("dialog", review);
            var dr = Kit.Add<DialogReview>(review);
            // DialogReview's yes and no targets are plain Images whose GameObjects are stored, not
            // Buttons, unlike the clear-time dialog below, which stores a Button.
            Kit.Set(dr, "_btnYes", Kit.Image("btnYes", review).gameObject);
            Kit.Set(dr, "_btnNo", Kit.Image("btnNo", review).gameObject);
            Kit.Localized<DialogReviewLocalization>(review);

            var clearTime = Kit.Ui("DialogStageClearTime", dialogRoot);
            var dct = Kit.Add<DialogStageClearTime>(clearTime);
            Kit.Set(dct, "_btnClose", Kit.Button("btnClose", clearTime));
            Kit.Set(dct, "_txtClearTime", Kit.Text("txtClearTime", clearTime));
            Kit.Set(dct, "_txtBestTime", Kit.Text("txtBestTime", clearTime));
            Kit.Localized<DialogClearTimeLocalization>(clearTime);

            // The network error dialog is passed false, the same argument MessageDialog forwards
            // as its active flag, so it starts hidden and StageSelectManager shows it through
            // _dialogNetworkErrorGO.
            var networkError = Kit.Ui("DialogNetworkError", dialogRoot, false);
            Kit.Text("Text", networkError);
            var dne = Kit.Add<DialogNetworkError>(networkError);
            Kit.Set(dne, "_btnClose", Kit.Button("btnClose", networkError).gameObject);
            Kit.Set(dne, "_btnYes", Kit.Button("btnYes", networkError).gameObject);
            var nowLoading = Kit.Ui("nowLoading", canvas);

            AdMovie(canvas);

            var particles = Particles();

            // The push opt-in prompt (shown after the clear-time dialog).
            var usePush = Kit.Ui("DialogUsePush", dialogRoot, false);
            var dup = Kit.Add<DialogUsePush>(usePush);
            Kit.Buttons(dup, usePush, "btnYes", "btnNo");
            Kit.Localized<DialogUsePushLocalization>(usePush);
            // The push prompt is created hidden under DialogRoot, but its manager sits on a
            // separate root object, so the manager stays active and can switch the prompt on.
            Kit.Set(Kit.Add<DialogUsePushManager>(Kit.Go("DialogUsePushManager")), "_dialogUsePushGO", usePush);

            // Accounts / cloud save (colour-edit unlock, premium ink unlock and the push prompt reach it here).
            Kit.Add<NiftyNCMBManager>(Kit.Go("NiftyNCMBManager"));

            // StageSelectManager gets its references only after every object they point to exists:
            // the canvas, review dialog, both scroll views, the card template, the particles and
            // the dialogs.
            var managerGo = Kit.Go("StageSelectManager");
            var m = Kit.Add<StageSelectManager>(managerGo);
            Kit.Localized<StageSelectLocalization>(managerGo);
            Kit.Set(m, "_bgCanvasRootGO", canvas);
            Kit.Set(m, "_dialogReview", review);
            Kit.Set(m, "_scrollViewGO", scroll);
            Kit.Set(m, "_btnScrollViewGO", btnScroll);
            Kit.Set(m, "_stagePrefabGO", StageCardPrefab());
            Kit.Set(m, "_stageSetRoot", content);
            Kit.Set(m, "_contentRT", (RectTransform)content.transform);
            Kit.Set(m, "_btnGalleryRootGO", galleryContent);
            Kit.Set(m, "_nowLoadingGO", nowLoading);
            Kit.Set(m, "_particleManager", particles);
            Kit.Set(m, "_dialogStageClearTime", dct);
            Kit.Set(m, "_dialogNetworkErrorGO", networkError);
            // SelectStageDialogs writes more dialog fields onto m, so it must run after m is
            // created.
            SelectStageDialogs(m, dialogRoot);

            // Normal pages map level to name by adding one: level 0 becomes btnGallery1 and level
            // 16 becomes btnGallery17; the loop stops at 17, which goes to btnGallery50000.
            for (int level = 0; level < NormalGalleryPages; level++)
            {
                GalleryButton(galleryContent, "btnGallery" + (level + 1), level, m);
            }
            GalleryButton(galleryContent, "btnGallery50000", NormalGalleryPages, m);
            // btnGallery1000 and btnGallery4000 are both given level 0, the same level as
            // btnGallery1.
            GalleryButton(galleryContent, "btnGallery1000", 0, m);
            GalleryButton(galleryContent, "btnGallery4000", 0, m);

            var back = SceneButton("btnBack", canvas, SelectStage, Title);
            CollaborationDialogPrefabs();
        }

        /// <summary>The gallery's dialogs: ink shortage, colour-edit unlock (ask, end, announce), ad-movie unlock, premium unlock.</summary>
        static void SelectStageDialogs(StageSelectManager m, GameObject dialogRoot)
        {
            // Each dialog below is created hidden, given its component and localization, and then
            // stored on StageSelectManager under the matching _dialog field.
            var shortage = Kit.Ui("dialogShortageInkNum", dialogRoot, false);
            Kit.Set(Kit.Add<DialogShortageInkNum>(shortage), "_btnClose", Kit.Button("btnClose", shortage));
            Kit.Localized<DialogShortageInkNumLocalization>(shortage);
            Kit.Set(m, "_dialogShortageInkNumGO", shortage);

            var colorEdit = Kit.Ui("dialogUnlcokColorEdit", dialogRoot, false);
            var duce = Kit.Add<DialogUnlockColorEdit>(colorEdit);
            Kit.Set(duce, "_stageSelectManager", m);
            // The colour-edit dialog holds the manager too, so its buttons can call back into
            // StageSelectManager.
            Kit.Buttons(duce, colorEdit, "btnYes", "btnNo");
            Kit.Localized<DialogUnlockColorEditLocalization>(colorEdit);
            Kit.Set(m, "_dialogUnlcokColorEditGO", colorEdit);

            var colorEditEnd = Kit.Ui("dialogUnlcokColorEditEnd", dialogRoot, false);
            var end = Kit.Add<DialogUnLockColorEditEnd>(colorEditEnd);
            Kit.Buttons(end, colorEditEnd, "btnResetStart", "btnClose");
            Kit.Localized<DialogUnLockColorEditEndLocalization>(colorEditEnd);
            Kit.Set(m, "_dialogUnlcokColorEditEndGO", colorEditEnd);

            var announce = Kit.Ui("dialogUnlcokColorEditAnnounce", dialogRoot, false);
            Kit.Set(Kit.Add<DialogUnlcokColorEditAnnounce>(announce), "_btnClose", Kit.Button("btnClose", announce));
            Kit.Localized<DialogUnLockColorEditAnnounceLocalization>(announce);
            Kit.Set(m, "_dialogUnlcokColorEditAnnounceGO", announce);

            var adMovie = Kit.Ui("dialogAdMovieNurie", dialogRoot, false);
            var dsam = Kit.Add<DialogShowAdMovieNurie>(adMovie);
            Kit.Buttons(dsam, adMovie, "btnYes", "btnNo");
            // The ad-movie dialog's animation root is its child named root, kept in _animeRootGO.
            Kit.Set(dsam, "_animeRootGO", Kit.Ui("root", adMovie));
            Kit.Set(m, "_dialogAdMovieNurie", adMovie);

            // Premium gallery: the unlock dialog (purchase or ink), the ink confirmation, the shortage, success, no-ads.
            var premiumRoot = Kit.Ui("PremiumGalleryRoot", dialogRoot);
            // Controls of the premium unlock dialog live under its root child, not directly under
            // the dialog, so Kit.Buttons is given unlockRoot.
            var unlock = Kit.Ui("DialogUnLockPremiumGallery", premiumRoot, false);
            var unlockRoot = Kit.Ui("root", unlock);
            var dup = Kit.Add<DialogUnLockPremiumGallery>(unlock);
            Kit.Set(dup, "_btnPurchase", LabelButton("btnPurchase", unlockRoot).gameObject);
            var btnUseInk = Kit.Button("btnUseInk", unlockRoot);
            Kit.Set(dup, "_btnUseInk", btnUseInk);
            Kit.Set(dup, "_textBtnUseInk", Kit.Text("TextInkNum", btnUseInk.gameObject));
            Kit.Buttons(dup, unlockRoot, "btnClose", "btnRestore");
            Kit.Set(dup, "_imgBG", Kit.Image("imgBG", unlockRoot));
            Kit.Set(dup, "_textExplain", Kit.Text("textExplain", unlockRoot));
            // The localization component receives the same Text the dialog already holds, read
            // back from _textBtnUseInk with Kit.Get, so both components point at one label.
            Kit.Set(Kit.Localized<DialogUnLockPremiumGalleryLocalization>(unlock), "_textBtnUseInk", Kit.Get(dup, "_textBtnUseInk"));
            Kit.Set(m, "_dialogUnLockPremiumGallery", unlock);

            // This success dialog is built hidden under the premium root, before the confirmation
            // dialog, because the confirmation stores it at _dialogUnLockPremiumGallerySuccess.
            var success = PremiumSuccessDialog(premiumRoot, false);

            var confirm = Kit.Ui("DialogUseInkConfirmation", premiumRoot, false);
            var duic = Kit.Add<DialogUseInkConfirmation>(confirm);
            Kit.Buttons(duic, confirm, "btnYes", "btnNo", "btnLogin");
            Kit.Set(duic, "_imgBG", Kit.Image("imgBG", confirm));
            Kit.Set(duic, "_textGalleryName", Kit.Text("textGalleryName", confirm));
            Kit.Set(duic, "_textHasInkVal", Kit.Text("textHasInkVal", confirm));
            Kit.Set(duic, "_textLoginExplain", Kit.Text("textLoginExplain", confirm));
            Kit.Set(duic, "_textInkValExplain", Kit.Text("textInkValExplain", confirm));
            Kit.Localized<DialogUseInkConfirmationLocalization>(confirm);
            Kit.Set(duic, "_dialogUnLockPremiumGallerySuccess", success);
            // DialogLogin is a bare, hidden UI object, referenced only by the ink confirmation
            // dialog.
            Kit.Set(duic, "_dialogLogin", Kit.Ui("DialogLogin", premiumRoot, false));
            // The unlock dialog and the confirmation, and later the unlock dialog and the shortage
            // dialog, point at each other, so each link is set only once both objects exist.
            Kit.Set(dup, "_dialogUseInkConfirmation", confirm);

            var noAds = Kit.Ui("DialogNoAdsExplain", premiumRoot, false);
            var dnae = Kit.Add<DialogNoAdsExplain>(noAds);
            Kit.Buttons(dnae, noAds, "btnYes", "btnNo");
            Kit.Localized<DialogNoAdsExplainLocalization>(noAds);

            var shortageInk = Kit.Ui("DialogShortageInk", premiumRoot, false);
            var shortageRoot = Kit.Ui("root", shortageInk);
            Kit.Text("Text2", shortageRoot);
            var dsi = Kit.Add<DialogShortageInk>(shortageInk);
            Kit.Buttons(dsi, shortageRoot, "btnNoAds", "btnBack");
            Kit.Set(dsi, "_dialogUnLockPremiumGallery", unlock);
            Kit.Set(dsi, "_dialogNoAdsExplain", noAds);
            Kit.Set(dsi, "_imgBG", Kit.Image("imgBG", shortageRoot));
            // Find looks up the direct child named Text2 made above; had that child not been
            // created first, Find would return null and GetComponent would throw.
            Kit.Set(Kit.Localized<DialogShortageInkLocalization>(shortageInk), "_textExplain2", shortageRoot.transform.Find("Text2").GetComponent<Text>());
            Kit.Set(dup, "_dialogShortageInk", shortageInk);
        }

        /// <summary>The billing dialogs PurchaseManager and PremiumGalleryManager hold (children of the kept PurchaseManager).</summary>
        static void PurchaseDialogs(PurchaseManager purchase, PremiumGalleryManager premiumGallery)
        {
            // Every billing dialog is created as a child of the purchase manager's own GameObject,
            // so it lives and dies with that object.
            GameObject go = purchase.gameObject;
            Kit.Set(purchase, "_dialogPurchaseCompleteGO", MessageDialog("DialogPurchaseComplete", go));
            // DialogPurchaseAdFailed is stored on PurchaseManager, while the separate
            // DialogPurchaseFailed built below is stored on PremiumGalleryManager.
            Kit.Set(purchase, "_dialogPurchaseFailedGO", Kit.Ui("DialogPurchaseAdFailed", go));
            Kit.Set(purchase, "_dialogRestoreCompleteGO", MessageDialog("DialogRestoreComplete", go));
            Kit.Set(purchase, "_dialogPurchasedGO", Kit.Ui("DialogPurchased", go));

            var failed = MessageDialog("DialogPurchaseFailed", go);
            // MessageDialog always creates a child named Text, so this Find has a match; the
            // localization gets that Text as _txtExplainCacheClear.
            Kit.Set(Kit.Localized<DialogPurchaseFailedLocalization>(failed), "_txtExplainCacheClear", failed.transform.Find("Text").GetComponent<Text>());
            Kit.Set(premiumGallery, "_dialogPurchaseFailed", failed);
            // This second success dialog is created active (true), apart from the hidden one the
            // gallery builds under its premium root.
            Kit.Set(premiumGallery, "_dialogUnLockPremiumGallerySuccess", PremiumSuccessDialog(go, true));
        }

        /// <summary>A message dialog: a Text and a btnClose that hides it.</summary>
        static GameObject MessageDialog(string name, GameObject parent, bool active = true)
        {
            var dialog = Kit.Ui(name, parent, active);
            Kit.Text("Text", dialog);
            // The lambda captures the dialog it closes, so each message dialog's close button
            // hides only its own dialog.
            Kit.Button("btnClose", dialog, () => dialog.SetActive(false));
            return dialog;
        }

        /// <summary>DialogUnLockPremiumGallerySuccess: the unlocked gallery's name and a close button.</summary>
        static GameObject PremiumSuccessDialog(GameObject parent, bool active)
        {
            var success = Kit.Ui("DialogUnLockPremiumGallerySuccess", parent, active);
            var dialog = Kit.Add<DialogUnLockPremiumGallerySuccess>(success);
            Kit.Set(dialog, "_textGalleryName", Kit.Text("textGalleryName", success));
            Kit.Set(dialog, "_btnClose", Kit.Button("btnClose", success));
            Kit.Localized<DialogUnLockPremiumGallerySuccessLocalization>(success);
            return success;
        }

        /// <summary>The content of a Resources prefab the code instantiates, filled once into the loaded (cached) prefab asset:
        /// the child named `made` is made by `fill`.</summary>
        static void PrefabContent(string path, string made, Action<GameObject> fill)
        {
            // Load returns the prefab object itself, so the children added by fill change that
            // object for every later load and instantiation.
            var prefab = Resources.Load<GameObject>(path);
            // Only direct children are checked; if one is already named made, the prefab was
            // filled on an earlier call and the method returns without adding duplicates. For
            // example, after the daily bonus sheet gains btnDailyAdMovie, a second call stops
            // here.
            for (int i = 0; i < prefab.transform.childCount; i++)
            {
                if (prefab.transform.GetChild(i).name == made)
                {
                    return;
                }
            }
            fill(prefab);
        }

        /// <summary>A Resources prefab the code instantiates, made a real asset (no placeholder) and filled by `fill`
        /// on its first load (the loaded prefab asset is cached).</summary>
        static void RealPrefab(string path, Action<GameObject> fill)
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            // placeholder is cleared before fill runs, so on a later load that returns the same
            // object, the check fails and fill is not repeated.
            if (prefab.placeholder)
            {
                prefab.placeholder = false;
                fill(prefab);
            }
        }

        /// <summary>The daily bonus sheet prefab (dailyBonus/dailyBonusSheet): its close button and its rewarded-video button.</summary>
        static void DailyBonusSheetPrefab()
        {
            // The marker name btnDailyAdMovie is the same child the fill creates, which is what
            // makes the check in PrefabContent skip later calls.
            PrefabContent("dailyBonus/dailyBonusSheet", "btnDailyAdMovie", sheet =>
            {
                Kit.Button("btnClose", sheet);
                var btn = Kit.Button("btnDailyAdMovie", sheet).gameObject;
                // The rewarded-video button is given the sheet itself as _dailyBonusGO.
                Kit.Set(Kit.Add<DailyBonusBtnAdMovie>(btn), "_dailyBonusGO", sheet);
            });
        }

        /// <summary>ParticleManager with its particle roots: the clear / colour-edit stars and the ad-movie reward stars
        /// (it toggles their children).</summary>
        static ParticleManager Particles()
        {
            var particleGo = Kit.Go("ParticleManager");
            var particles = Kit.Add<ParticleManager>(particleGo);
            // The clear root gets two particle children, StarsBlue and StarsYellow, and the
            // ad-movie root gets one, StarsInk; ParticleManager receives the two roots through its
            // fields, not the children.
            Kit.Set(particles, "GameClearParticleRoot", ParticleRoot("GameClearParticleRoot", particleGo, "StarsBlue", "StarsYellow"));
            Kit.Set(particles, "ShowAdMovieParticleRoot", ParticleRoot("ShowAdMovieParticleRoot", particleGo, "StarsInk"));
            return particles;
        }

        /// <summary>A particle root with its particle children (inactive until shown).</summary>
        static GameObject ParticleRoot(string name, GameObject parent, params string[] children)
        {
            var root = Kit.Go(name, parent);
            foreach (string c in children)
            {
                // Each named child is its own GameObject with one ParticleSystem.
                Kit.Go(c, root).AddComponent<ParticleSystem>();
            }
            return root;
        }

        static void GalleryButton(GameObject parent, string name, int level, StageSelectManager m)
        {
            var go = Kit.Image(name, parent).gameObject;
            // The label is the button name without its prefix: btnGallery50000 shows 50000 and
            // btnGallery1 shows 1.
            Kit.Text("Text", go, name.Replace("btnGallery", ""));
            var b = Kit.Add<BtnGameLevel>(go);
            // The button's level is set apart from its name, which is why btnGallery1000 and
            // btnGallery4000 can share level 0 with btnGallery1.
            Kit.Set(b, "_gameLevel", level);
            Kit.Set(b, "_stageSelectManager", m);
        }

        /// <summary>The stage card prefab StageSelectManager instantiates ten times a page.</summary>
        static GameObject StageCardPrefab()
        {
            var card = Kit.Asset("stagePrefab");
            // The template gets a RectTransform before any UI child is added under it.
            card.AddComponent<RectTransform>();
            Kit.Image("stageImg", card);
            Kit.Text("bestTimeText", card, "--:--:--");
            Kit.Image("stageBG", card);
            var bg2 = Kit.Image("stageBG2", card).gameObject;
            Kit.Image("tagImg", bg2);
            var recovery = Kit.Button("btnRecoveryClearImage", card).gameObject;
            Kit.Image("image", recovery);
            Kit.Image("iconLockAdMovie", card);
            Kit.Image("stageName", card);
            Kit.Image("nameBG", card);
            Kit.Button("btnColorEdit", card);
            Kit.Image("brushImg", card);
            Kit.Image("txtChallengeImg", card);
            // txtChallengeImg is created on the line above, so this Find returns the Image, and
            // the localization gets it in _txtChallenge; the finished template is returned for
            // StageSelectManager's _stagePrefabGO.
            Kit.Set(Kit.Localized<StageSetLocalizatoin>(card), "_txtChallenge", card.transform.Find("txtChallengeImg").GetComponent<Image>());
            return card;
        }
    }
}
