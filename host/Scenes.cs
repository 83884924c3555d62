// The scenes the host knows: registration with the engine stand-in, and the Title and Tutorial set-ups.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace NurieHost
{
    /// <summary>What each scene holds: its root objects, the game's components on them and the few inspector values.</summary>
    public static partial class Scenes
    {
        /// <summary>
        /// These names are what Main accepts, what RegisterAll keys each builder by, and the
        /// strings BtnChangeScene buttons carry in _nowScene and _gotoScene.
        /// </summary>
        public const string Title = "Title";
        public const string SelectStage = "SelectStage";
        public const string Game = "Game";
        public const string Tutorial = "Tutorial";
        /// <summary>The generator tool's scene (editor-only in the original project).</summary>
        public const string GenNurie = "GenNurie";

        /// <summary>
        /// Main checks arguments against this array and prints it in help; keep it in step with
        /// RegisterAll, which registers these same five names.
        /// </summary>
        public static readonly string[] All = { Title, SelectStage, Game, Tutorial, GenNurie };

        /// <summary>When true the Title also holds DEBUG_Root (the debug tools; dev endpoints).</summary>
        public static bool WithDebugRoot;

        /// <summary>The prefix ending in "/" that NurieLoadAssetBundle._assetURL holds (any host: the WWW stand-in sends it to NURIE_SERVER).</summary>
        public static string AssetUrl = "https://assets.example/game/unity/nurie/release/";

        /// <summary>Registers every scene with the engine stand-in.</summary>
        public static void RegisterAll(bool withDebugRoot = false)
        {
            // The flag is stored first because only the builder delegates are handed over here;
            // BuildTitle reads it when it runs, so a later RegisterAll call changes what the next
            // Title build holds.
            WithDebugRoot = withDebugRoot;
            Engine.RegisterScene(Title, BuildTitle);
            Engine.RegisterScene(SelectStage, BuildSelectStage);
            Engine.RegisterScene(Game, BuildGame);
            Engine.RegisterScene(Tutorial, BuildTutorial);
            Engine.RegisterScene(GenNurie, BuildGenNurie);
        }

        /// <summary>
        /// The camera is tagged "MainCamera" so tag-based lookups find it; the Game scene reuses
        /// this helper for its picture camera under another name.
        /// </summary>
        static GameObject MainCamera(string name = "Main Camera")
        {
            var cam = Kit.Go(name);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            return cam;
        }

        /// <summary>A BtnChangeScene button: Image + Button + BtnChangeScene(now, goto).</summary>
        static GameObject SceneButton(string name, GameObject parent, string now, string go)
        {
            // ButtonWith also wires the component's "_button" field when that field is of Button
            // type; the two scene names are then set as strings, and a field name that does not
            // exist makes Set throw MissingFieldException.
            var c = Kit.ButtonWith<BtnChangeScene>(name, parent);
            Kit.Set(c, "_nowScene", now);
            Kit.Set(c, "_gotoScene", go);
            return c.gameObject;
        }

        // ------------------------------------------------------------------ Title
        static void BuildTitle()
        {
            MainCamera();
            var canvas = Kit.Canvas("titleCanvas");
            var titleBG = Kit.Image("titleBG", canvas);

            // Three start buttons lead to SelectStage and one to Tutorial; each keeps Title as its
            // current scene.
            var btnStart = SceneButton("btnStart", canvas, Title, SelectStage);
            var btnStart2 = SceneButton("btnStart2", canvas, Title, SelectStage);
            var btnPremium = SceneButton("btnStartPremium", canvas, Title, SelectStage);
            var btnTutorial = SceneButton("btnTutorial", canvas, Title, Tutorial);

            var btnRecommend = Kit.Button("btnRecommend", canvas).gameObject;
            Kit.Set(Kit.Add<BtnJumpURL>(btnRecommend), "_urlAndroid", "https://play.google.com/store/apps/developer?id=example");

            // Ink count with the ink explanation dialog (its Yes opens the Tutorial).
            var dialogRoot = Kit.Ui("DialogRoot", canvas);
            // The dialog is built before the ink button so it can be wired into
            // BtnShowDialogInkExplain below.
            var dialogInk = Kit.Ui("DialogInkExplain", dialogRoot);
            var inkDialog = Kit.Add<BtnDialogInkExplain>(dialogInk);
            Kit.Buttons(inkDialog, dialogInk, "btnYes", "btnNo");
            // Localized runs after Buttons: btnYes and btnNo already carry Images, so any Image
            // field named after them (the field name without its leading "_") is wired to those
            // objects rather than having its placeholder renamed.
            Kit.Localized<DialogInkExplainLocalization>(dialogInk);
            var ink = Kit.Button("inkManager", canvas).gameObject;
            Kit.Set(Kit.Add<InkManager>(ink), "_inkText", Kit.Text("inkText", ink, "000"));
            Kit.Set(Kit.Add<BtnShowDialogInkExplain>(ink), "_dialogInkExplainGO", dialogInk);

            // Settings: the button and the dialog list it picks the dialog from.
            var settingRoot = Kit.Ui("TitleSettingRoot", canvas);
            Kit.Add<TitleSettingRoot>(settingRoot);
            // DialogTitleSetting starts inactive; its content sits under a "root" child, which is
            // also where btnCacheClear is placed and later found.
            var dialogSetting = Kit.Ui("DialogTitleSetting", settingRoot, false);
            var dsRoot = Kit.Ui("root", dialogSetting);
            Kit.Button("btnClose", dsRoot);
            var dts = Kit.Add<DialogTitleSetting>(dialogSetting);
            Kit.Set(dts, "_btnSE", LabelButton("btnSE", dsRoot, "SE ON"));
            Kit.Set(dts, "_btnBGM", LabelButton("btnBGM", dsRoot, "BGM ON"));
            Kit.Set(dts, "_btnPush", LabelButton("btnPush", dsRoot, "Push ON"));
            Kit.Set(dts, "_btnRestore", Kit.Button("btnRestore", dsRoot));
            Kit.Set(dts, "_imgBG", Kit.Image("imgBG", dialogSetting));
            var dialogCacheClear = Kit.Ui("DialogCacheClear", settingRoot, false);
            // The cache-clear button goes under dsRoot, while its dialog is an inactive sibling of
            // DialogTitleSetting under settingRoot.
            Kit.Set(Kit.Add<BtnCacheClear>(Kit.Button("btnCacheClear", dsRoot).gameObject), "_dialogCacheClearGO", dialogCacheClear);
            var btnSetting = Kit.Button("btnTitleSetting", canvas).gameObject;
            Kit.Set(Kit.Add<BtnTitleSetting>(btnSetting), "_dialogTitleSetting", dialogSetting);

            var manager = Kit.Go("TitleManager");
            Kit.Add<TitleManager>(manager);
            var loc = Kit.Add<TitleLocalization>(manager);
            // Kit.Add is used here rather than Localized, so every Image field is wired by hand;
            // each SceneButton and Kit.Button object carries an Image.
            Kit.Set(loc, "_btnStart", btnStart.GetComponent<Image>());
            Kit.Set(loc, "_btnStart2", btnStart2.GetComponent<Image>());
            Kit.Set(loc, "_btnPremiumStart", btnPremium.GetComponent<Image>());
            Kit.Set(loc, "_btnTutorial", btnTutorial.GetComponent<Image>());
            Kit.Set(loc, "_btnRecommend", btnRecommend.GetComponent<Image>());
            // The path lookup depends on btnCacheClear being a direct child of dsRoot; if it moves
            // or is renamed, Find returns null and this line throws.
            Kit.Set(loc, "_btnCacheClear", dsRoot.transform.Find("btnCacheClear").GetComponent<Image>());
            Kit.Set(loc, "_titleBG", titleBG);

            // Scene-held services (not created by code): ads, rewarded videos, billing, version check, accounts.
            Kit.Add<AdManager>(Kit.Go("AdManager"));
            AdMovie(canvas);
            Kit.Add<VersionCheckManager>(Kit.Go("VersionCheckManager"));
            Kit.Add<NiftyNCMBManager>(Kit.Go("NiftyNCMBManager"));
            TitleSettingsAndAccount(canvas, settingRoot, dialogSetting);

            // Billing: PurchaseManager (kept under ManagerRootGO) with the premium gallery part, the remove-ads button.
            var premiumRoot = Kit.Ui("PremiumGalleryRoot", dialogRoot);
            var purchaseGo = Kit.Go("PurchaseManager");
            // PremiumGalleryManager sits on the same object as PurchaseManager, and both are
            // passed together to PurchaseDialogs.
            var purchase = Kit.Add<PurchaseManager>(purchaseGo);
            var premiumGallery = Kit.Add<PremiumGalleryManager>(purchaseGo);
            PurchaseDialogs(purchase, premiumGallery);
            var noAds = Kit.Ui("DialogNoAdsExplain", premiumRoot, false);
            var noAdsDialog = Kit.Add<DialogNoAdsExplain>(noAds);
            // Fields whose type is a manager, such as PurchaseManager, are left null by Kit.Add,
            // so this link is set by hand; the purchase manager is wired back to the dialog and to
            // the remove-ads button below.
            Kit.Set(noAdsDialog, "_purchaseManager", purchase);
            Kit.Buttons(noAdsDialog, noAds, "btnYes", "btnNo");
            Kit.Localized<DialogNoAdsExplainLocalization>(noAds);
            Kit.Set(purchase, "_dialogNoAdsExplainGO", noAds);
            var btnPurchaseAd = Kit.Button("btnPurchaseAd", canvas).gameObject;
            Kit.Set(Kit.Add<BtnPurchaseAd>(btnPurchaseAd), "_dialogNoAdsExplain", noAds);
            Kit.Set(purchase, "_btnPurchase", btnPurchaseAd);

            // The daily bonus sheet button (DailyBonusManager shows the sheet).
            Kit.Add<BtnDspDailyBonusSheet>(Kit.Button("btnDailyBonus", canvas).gameObject);
            DailyBonusSheetPrefab();

            // The debug tools exist only when Main saw "--debug"; they are built last, after the
            // objects they look up by name.
            if (WithDebugRoot)
            {
                BuildDebugRoot(canvas);
            }
        }

        /// <summary>The rewarded-video manager and its button (btnAdMovie), and the Resources
        /// "Common/Dialog/DialogShowAdMovie" it instantiates (its Yes/No buttons and localisation).</summary>
        static void AdMovie(GameObject canvas)
        {
            // Called from both Title and Game with a different parent for the button. Each call
            // creates another AdMovieManager root and passes PrefabContent the dialog path,
            // "btnYes" and a callback that adds Yes, No and the localisation.
            var btn = Kit.Button("btnAdMovie", canvas).gameObject;
            Kit.Add<BtnAdMovieToPresent>(btn);
            Kit.Add<AdMovieManager>(Kit.Go("AdMovieManager"));
            PrefabContent("Common/Dialog/DialogShowAdMovie", "btnYes", dialog =>
            {
                Kit.Button("btnYes", dialog);
                Kit.Button("btnNo", dialog);
                Kit.Localized<DialogShowAdMovieLocalization>(dialog);
            });
        }

        /// <summary>DEBUG_Root: the development build's debug tools on the Title (also switches to dev endpoints).</summary>
        static void BuildDebugRoot(GameObject canvas)
        {
            var root = Kit.Ui("DEBUG_Root", canvas);
            SceneButton("btnStartDEBUG", root, Title, SelectStage);
            SceneButton("btnStartDevText", root, Title, SelectStage);

            // The status sheet that edits save data; its rows are content found by path (placeholders).
            var sheet = Kit.Placeholder("DebugStatusSheet", root, false);
            // The sheet is an inactive placeholder under DEBUG_Root; DEBUGBtnDspStatusSheet below
            // gets it as _debugStatusSheetGO.
            var sheetManager = Kit.Add<DebugLoginBonusStatusSheetManager>(sheet);
            // Each pair is a field of the sheet manager and the child name its content gets.
            foreach (var row in new[] { ("_debugInkNumManager", "inkNum"), ("_debugUnlockSpecialNurieNumManager", "unlockSpecialNurieNum"),
                ("_debugUnlockColorEditNurieNumManager", "unlockColorEditNurieNum"), ("_debugClearNurieNumManager", "clearNurieNum"),
                ("_debugDspColorEditNurieNumManager", "dspColorEditNurieNum"), ("_debugPurchaseAd", "purchaseAd"),
                ("_debugStatusSheetLogManager", "log"), ("_totalInkNumText", "totalInkNum"), ("_btnClose", "btnClose") })
            {
                // The field's current value supplies the component type, so it must be non-null
                // here; Kit.Add keeps Debug-named types filled because IsManager skips them. A new
                // placeholder named after the row then yields that type through GetComponent, and
                // Set removes the earlier placeholder if it was a child of the sheet.
                Type type = Kit.Get(sheetManager, row.Item1).GetType();
                Kit.Set(sheetManager, row.Item1, Kit.Placeholder(row.Item2, sheet).GetComponent(type));
            }
            Kit.Set(Kit.ButtonWith(typeof(DEBUGBtnDspStatusSheet), "DEBUGBtnDspStatusSheet", root), "_debugStatusSheetGO", sheet);

            // One button a debug tool.
            foreach (Type t in new[]
            {
                typeof(DEBUGConsumeIAP), typeof(DebugActiveBelledexGallery), typeof(DebugActiveBelledexGallery2),
                typeof(DebugBtnDspDialogLogin), typeof(DebugBtnPushNotification), typeof(DebugBtnRecoveryData),
                typeof(DebugBtnResetClearData), typeof(DebugBtnResetLastPlayDateTime), typeof(DebugBtnSaveDataForServer),
                typeof(DebugBtnSetFPS), typeof(DebugChangeLanguage), typeof(DebugClearEditColor), typeof(DebugLogout),
                typeof(DebugNativeShare), typeof(DebugResetAdMovie), typeof(DebugResetBelledexState),
                typeof(DebugResetBelledexState2), typeof(DebugResetDailyBonusSheetNum), typeof(DebugResetDailyBonusStampNum),
                typeof(DebugTweet), typeof(DebugTwitterLogout), typeof(DebugWriteBigDataPlayerPrefas),
            })
            {
                // Each button is named exactly after its type, which the Find calls below depend
                // on.
                Kit.ButtonWith(t, t.Name, root);
            }

            // Inspector values: the account tools' NCMB manager, the login dialog, the frame rate, the big-data target.
            var ncmb = GameObject.Find("NiftyNCMBManager").GetComponent<NiftyNCMBManager>();
            // The NiftyNCMBManager looked up by name just above is the root BuildTitle made before
            // calling BuildDebugRoot, so that call order matters.
            foreach (Type t in new[] { typeof(DebugBtnPushNotification), typeof(DebugBtnRecoveryData), typeof(DebugBtnSaveDataForServer), typeof(DebugLogout) })
            {
                Kit.Set(root.transform.Find(t.Name).GetComponent(t), "_niftyNcmbManager", ncmb);
            }
            // The login dialog is optional: it is looked up under TitleSettingRoot and wired only
            // when the settings set-up created one.
            Transform login = canvas.transform.Find("TitleSettingRoot/DialogLogin");
            if (login != null)
            {
                Kit.Set(root.transform.Find("DebugBtnDspDialogLogin").GetComponent<DebugBtnDspDialogLogin>(), "_dialogDspLogin", login.gameObject);
            }
            // Plain inspector values: a target of 60 here and the _isPlayerprefas flag set to true
            // on the next line.
            Kit.Set(root.transform.Find("DebugBtnSetFPS").GetComponent<DebugBtnSetFPS>(), "_targetFPS", 60);
            Kit.Set(root.transform.Find("DebugWriteBigDataPlayerPrefas").GetComponent<DebugWriteBigDataPlayerPrefas>(), "_isPlayerprefas", true);
        }

        // ------------------------------------------------------------------ Tutorial
        static void BuildTutorial()
        {
            // The Tutorial scene holds a camera, TutorialManager with its localisation, a scroll
            // view and a back button to Title.
            MainCamera();
            var canvas = Kit.Canvas("bgCanvas");
            var manager = Kit.Go("TutorialManager");
            Kit.Add<TutorialManager>(manager);
            var scroll = Kit.Ui("Scroll View", canvas);
            scroll.AddComponent<ScrollRect>();
            // Content sits under Viewport under Scroll View; the explanation images go into
            // Content, while the header image stays on the canvas.
            var content = Kit.Ui("Content", Kit.Ui("Viewport", scroll));
            // Added on the Scroll View object after the ScrollRect and its children exist.
            Kit.Add<TutorialScrollViewPosIPhoneX>(scroll);
            var loc = Kit.Add<TutorialLocalization>(manager);
            Kit.Set(loc, "_headerTitle", Kit.Image("headerTitle", canvas));
            Kit.Set(loc, "_txtExplaine", Kit.Image("txtExplaine", content));
            Kit.Set(loc, "_imgExplain2", Kit.Image("imgExplain2", content));
            Kit.Set(loc, "_page2Image", Kit.Image("page2Image", content));
            SceneButton("btnBack", canvas, Tutorial, Title);
        }
    }
}
