// The Title's settings entries, account dialogs, collaboration buttons and URL receiver (part of the Title set-up).
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace NurieHost
{
    public static partial class Scenes
    {
        /// <summary>Addresses of the settings dialog's terms and privacy entries (any host: nothing is opened).</summary>
        public const string TermsUrl = "https://app.example/nurie/terms.html";
        /// <summary>
        /// Like TermsUrl, this is passed to a BtnJumpURL as its _urlAndroid field at the privacy
        /// entry below; nothing in this set-up opens it.
        /// </summary>
        public const string PrivacyUrl = "https://app.example/nurie/privacy.html";

        /// <summary>Adds to the Title what its settings dialog (DialogTitleSetting/root), TitleSettingRoot and canvas hold
        /// for the settings, account, collaboration and deep-link jobs.</summary>
        static void TitleSettingsAndAccount(GameObject canvas, GameObject settingRoot, GameObject dialogSetting)
        {
            // Every settings entry below is found or made under this root child. If
            // DialogTitleSetting has no child named root, Transform.Find returns null and the
            // .gameObject access throws before anything is added.
            GameObject dsRoot = dialogSetting.transform.Find("root").gameObject;

            // Cache clear: the confirmation (held by the set-up already) and the dialog after it.
            GameObject cacheClear = settingRoot.transform.Find("DialogCacheClear").gameObject;
            // The after-dialog is created under the same TitleSettingRoot with the false argument.
            // Its Text child, made on the next line, is what the localisation two lines down finds
            // by name, so that child must be made first.
            var cacheAfter = Kit.Ui("DialogCacheClearAfter", settingRoot, false);
            Kit.Text("Text", cacheAfter, "キャッシュを削除しました。");
            Kit.Set(Kit.Add<DialogCacheClearAfter>(cacheAfter), "_btnClose", Kit.Button("btnClose", cacheAfter));
            Kit.Set(Kit.Localized<DialogCacheClearAfterLocalization>(cacheAfter), "_txtExplainCacheClear", cacheAfter.transform.Find("Text").GetComponent<Text>());
            // DialogCacheClear goes on the existing confirmation object, gets its btnYes and
            // btnNo, and holds the after-dialog in _dialogCacheClearAfter.
            var dcc = Kit.Add<DialogCacheClear>(cacheClear);
            Kit.Buttons(dcc, cacheClear, "btnYes", "btnNo");
            Kit.Localized<DialogCacheClearLocalization>(cacheClear);
            Kit.Set(dcc, "_dialogCacheClearAfter", cacheAfter);

            // The settings dialog's other entries.
            var btnAccount = LabelButton("btnAccount", dsRoot).gameObject;
            // LabelButton gives each of these entries a Text child, which the localisation lookups
            // below find by paths such as btnInquiry/Text. btnAccount is kept as a GameObject
            // because AccountDialogs adds BtnAccount to it.
            Kit.Add<BtnInquiry>(LabelButton("btnInquiry", dsRoot).gameObject);
            // Both document entries get the same BtnJumpURL script and differ only in the address
            // set into _urlAndroid.
            Kit.Set(Kit.Add<BtnJumpURL>(LabelButton("btnTermsOfUse", dsRoot).gameObject), "_urlAndroid", TermsUrl);
            Kit.Set(Kit.Add<BtnJumpURL>(LabelButton("btnPrivacyPolicy", dsRoot).gameObject), "_urlAndroid", PrivacyUrl);
            Kit.Add<BtnShowDialogAUSP>(LabelButton("btnAUSP", dsRoot).gameObject);
            // Resources "Dialog/DialogAUSP": the dialog that entry shows.
            PoppingDialogPrefab<DialogAUSP>("Dialog/DialogAUSP");
            // The language button is a plain Kit.Button, not LabelButton, because its labels are
            // the four children Text1 to Text4 made in the loop.
            var btnLanguage = Kit.Button("btnLanguage", dsRoot).gameObject;
            var lang = Kit.Add<BtnChangeLanguage>(btnLanguage);
            // i runs from 1 to 4, so the fields _text1 to _text4 are each bound to the child of
            // the matching name, for example _text3 to Text3.
            for (int i = 1; i <= 4; i++)
            {
                Kit.Set(lang, "_text" + i, Kit.Text("Text" + i, btnLanguage));
            }
            // The settings localisation sits on DialogTitleSetting itself, while every Text it
            // gets sits under dsRoot. The btnCacheClear and btnRestore lookups use Find, so those
            // buttons must already exist.
            var loc = Kit.Add<DialogTitleSettingLocalization>(dialogSetting);
            Kit.Set(loc, "_textTitle", Kit.Text("textTitle", dsRoot));
            Kit.Set(loc, "_textAccount", btnAccount.transform.Find("Text").GetComponent<Text>());
            Kit.Set(loc, "_textInquiry", dsRoot.transform.Find("btnInquiry/Text").GetComponent<Text>());
            Kit.Set(loc, "_textTermsOfUse", dsRoot.transform.Find("btnTermsOfUse/Text").GetComponent<Text>());
            Kit.Set(loc, "_textPrivacyPolicy", dsRoot.transform.Find("btnPrivacyPolicy/Text").GetComponent<Text>());
            Kit.Set(loc, "_textCacheClear", Kit.Text("Text", dsRoot.transform.Find("btnCacheClear").gameObject));
            Kit.Set(loc, "_textRestore", Kit.Text("Text", dsRoot.transform.Find("btnRestore").gameObject));

            // This runs after btnAccount is made, since BtnAccount is added to that object inside
            // AccountDialogs.
            AccountDialogs(settingRoot, dialogSetting, btnAccount);

            // The simple sound/notification panel with its own toggles.
            var simpleRoot = Kit.Ui("SimpleSettingRoot", canvas);
            // The opening button sits on the canvas while its close button sits inside the panel,
            // so one BtnShowSimpleSetting holds both ends of the panel.
            var simple = Kit.Add<BtnShowSimpleSetting>(Kit.Button("btnSimpleSetting", canvas).gameObject);
            Kit.Set(simple, "_settingRootGO", simpleRoot);
            Kit.Set(simple, "_btnClose", Kit.Button("btnClose", simpleRoot));
            // _txtSoundSetting is bound to an Image, not a Text.
            Kit.Set(Kit.Add<DialogSimpleSettingLocalization>(simpleRoot), "_txtSoundSetting", Kit.Image("txtSoundSetting", simpleRoot));
            // Each pair gives a toggle script type and its button name. The script is added by
            // type onto that button, and its on and off sprites are blanks named after the button:
            // btnSE gives btnSEOn and btnSEOff.
            foreach (var t in new[] { (typeof(BtnSetBGM), "btnBGM"), (typeof(BtnSetSE), "btnSE"), (typeof(BtnSetPushNotification), "btnPush") })
            {
                Component c = Kit.Add(Kit.Button(t.Item2, simpleRoot).gameObject, t.Item1);
                Kit.Set(c, "_btnOn", BlankSprite(t.Item2 + "On"));
                Kit.Set(c, "_btnOff", BlankSprite(t.Item2 + "Off"));
            }

            // Illustration request, collaboration galleries ("new" badges) and the URL-scheme receiver.
            Kit.Add<BtnIllustRequest>(Kit.Button("btnIllustRequest", canvas).gameObject);
            // The Belledex jump script sits on the button itself. It holds the button's own Image
            // and Button, the imgNew badge, and a fresh DOTweenAnimation added to that badge.
            var btnBelledex = SceneButton("btnBelledexGallery", canvas, Title, SelectStage);
            var jump = Kit.Add<BtnBelledexGalleryJump>(btnBelledex);
            var imgNew = Kit.Image("imgNew", btnBelledex).gameObject;
            Kit.Set(jump, "_imageNewGO", imgNew);
            Kit.Set(jump, "_imageBelledex", btnBelledex.GetComponent<Image>());
            Kit.Set(jump, "_btnChangeScene", btnBelledex.GetComponent<Button>());
            Kit.Set(jump, "_tweenAnimation", imgNew.AddComponent<DOTweenAnimation>());
            var btnCaldevan = SceneButton("btnCaldevanGallery", canvas, Title, SelectStage);
            // Unlike Belledex, the Caldevan badge script is placed on the imgNew child, not on the
            // button.
            Kit.Add<ImageCaldevanGalleryNewManager>(Kit.Image("imgNew", btnCaldevan).gameObject);
            // The collaboration entry (to the special gallery, whose first pages are the collaboration stages): shown while one is unplayed.
            Kit.Add<CheckPlayCollaboration>(SceneButton("btnStart2Collaboration", canvas, Title, SelectStage));
            // The object's name must stay UrlReceiver. Shell.OpenUrl finds the receiver by that
            // name and sends OnOpenUrl to it, and reports no active object when none is found.
            Kit.Add<UrlReceiver>(Kit.Go("UrlReceiver"));
            // Resources "Belledex/DialogUnlockBelledex": the dialog the collaboration deep link shows.
            PoppingDialogPrefab<DialogUnlockBelledexGallery>("Belledex/DialogUnlockBelledex");

            // The canvas fits its scaler to the screen's shape.
            canvas.AddComponent<CanvasScaler>();
            // The camera is found by the name Main Camera. Without such an object, GameObject.Find
            // returns null and GetComponent throws.
            var scale = Kit.Add<SetCanvasScale>(canvas);
            Kit.Set(scale, "_canvas", canvas.GetComponent<Canvas>());
            Kit.Set(scale, "_camera", GameObject.Find("Main Camera").GetComponent<Camera>());
        }

        /// <summary>Resources "Dialog/DialogCollaboration30001" and "...40006": the banners CollaborationManager shows after a
        /// collaboration stage's clear (their script is DialogCollaboration).</summary>
        static void CollaborationDialogPrefabs()
        {
            // Each id builds one prefab path; for example, 30001 gives
            // Dialog/DialogCollaboration30001. Both prefabs get DialogCollaboration wired to
            // btnYes and btnNo.
            foreach (string n in new[] { "30001", "40006" })
            {
                RealPrefab("Dialog/DialogCollaboration" + n, prefab => Kit.Buttons(Kit.Add<DialogCollaboration>(prefab), prefab, "btnYes", "btnNo"));
            }
        }

        /// <summary>A dialog prefab on its own canvas whose script pops its animeRoot in and closes on animeRoot/btnClose.</summary>
        static void PoppingDialogPrefab<T>(string path) where T : Component
        {
            // The callback shapes the prefab. A Canvas and CanvasScaler on the root let it render
            // on its own, animeRoot holds the content, and btnClose is placed under animeRoot
            // rather than under the root.
            RealPrefab(path, prefab =>
            {
                prefab.AddComponent<Canvas>();
                prefab.AddComponent<CanvasScaler>();
                var animeRoot = Kit.Ui("animeRoot", prefab);
                // T is added only after animeRoot exists, so its _animeRoot and _btnClose fields
                // can be set straight away.
                var dialog = Kit.Add<T>(prefab);
                Kit.Set(dialog, "_animeRoot", animeRoot);
                Kit.Set(dialog, "_btnClose", Kit.Button("btnClose", animeRoot));
            });
        }

        /// <summary>The account dialogs (BtnAccount → DialogAccount → login / sign-up / later, and their results).</summary>
        static void AccountDialogs(GameObject root, GameObject dialogSetting, GameObject btnAccount)
        {
            // Every dialog here except DialogLoginError is created with the false argument. All of
            // them share the root passed in, which the caller gives as TitleSettingRoot.
            var account = Kit.Ui("DialogAccount", root, false);
            var login = Kit.Ui("DialogLogin", root, false);
            var signUp = Kit.Ui("DialogSignUp", root, false);
            var later = Kit.Ui("DialogLoginLater", root, false);
            var loggedIn = Kit.Ui("DialogLoggedIn", root, false);
            var loginFailed = Kit.Ui("DialogLoginFailed", root, false);
            var loginSuccess = Kit.Ui("DialogLoginSuccess", root, false);
            var signUpFailed = Kit.Ui("DialogSignUpFailed", root, false);
            var signUpSuccess = Kit.Ui("DialogSignUpSuccess", root, false);
            var overYes = Kit.Ui("DialogServerDataOverWriteYes", root, false);
            var overNo = Kit.Ui("DialogServerDataOverWriteNo", root, false);
            // Active in the scene: its Start hides it, later errors show it.
            var loginError = Kit.Ui("DialogLoginError", root);
            var logout = Kit.Ui("DialogLogout", root, false);

            // BtnAccount is given the settings dialog as _targetParentGO, along with two targets,
            // DialogAccount and DialogLoggedIn.
            var ba = Kit.Add<BtnAccount>(btnAccount);
            Kit.Set(ba, "_targetParentGO", dialogSetting);
            Kit.Set(ba, "_dialogAccountGO", account);
            Kit.Set(ba, "_dialogLoggedInGO", loggedIn);

            var da = Kit.Add<DialogAccount>(account);
            Kit.Buttons(da, account, "btnLogin", "btnSignUp", "btnLater");
            Kit.Set(da, "_dialogLogin", login);
            // The field names _dilaogSignUp and _dilaogLater are set by these exact strings, so
            // they must match the script's field names.
            Kit.Set(da, "_dilaogSignUp", signUp);
            Kit.Set(da, "_dilaogLater", later);
            Kit.Localized<DialogAccountLocalization>(account);

            var dl = Kit.Add<DialogLogin>(login);
            // The ID and password are read from the Text children inputId and inputPW. Shell's
            // type command sets such a Text's text directly, so typing at these paths fills them.
            Kit.Set(dl, "_textId", Kit.Text("inputId", login));
            Kit.Set(dl, "_textPW", Kit.Text("inputPW", login));
            // On the login dialog, btnSignUp also leads to DialogSignUp, which is set next as
            // _dialogSignUpGO; success and failure each get their own dialog.
            Kit.Buttons(dl, login, "btnLogin", "btnSignUp", "btnClose");
            Kit.Set(dl, "_dialogSignUpGO", signUp);
            Kit.Set(dl, "_dialogLoginFailedGO", loginFailed);
            Kit.Set(dl, "_dialogLoginSuccessGO", loginSuccess);
            Kit.Localized<DialogLoginLocalization>(login);

            var ds = Kit.Add<DialogSignUp>(signUp);
            Kit.Set(ds, "_textId", Kit.Text("inputId", signUp));
            Kit.Set(ds, "_textPW", Kit.Text("inputPW", signUp));
            Kit.Buttons(ds, signUp, "btnSignUp", "btnCancel");
            Kit.Set(ds, "_dialogSignUpFailed", signUpFailed);
            Kit.Set(ds, "_dialogSignUpSuccess", signUpSuccess);
            Kit.Localized<DialogSignUpLocalization>(signUp);

            Kit.Set(Kit.Add<DialogLoginLater>(later), "_btnClose", Kit.Button("btnClose", later));
            Kit.Localized<DialogLoginLaterLocalization>(later);

            // DialogLoggedIn has an inner root that holds its Text and close button, while
            // _targetGO is the outer object itself.
            var liRoot = Kit.Ui("root", loggedIn);
            var dli = Kit.Add<DialogLoggedIn>(loggedIn);
            Kit.Set(dli, "_textExplain", Kit.Text("Text", liRoot));
            Kit.Set(dli, "_btnClose", Kit.Button("btnClose", liRoot));
            Kit.Set(dli, "_targetGO", loggedIn);
            // Kit.Get reads back the Text just set into _textExplain, so the dialog and its
            // localisation share one Text; this line must come after that Set. The failure and
            // success dialogs below repeat the same pattern.
            Kit.Set(Kit.Localized<DialogLoggedInLocalization>(loggedIn), "_textExplain", Kit.Get(dli, "_textExplain"));

            var dlf = Kit.Add<DialogLoginFailed>(loginFailed);
            Kit.Set(dlf, "_text", Kit.Text("Text", loginFailed));
            Kit.Set(dlf, "_btnBack", Kit.Button("btnBack", loginFailed));
            Kit.Set(dlf, "_dialogLoginGO", login);
            Kit.Set(Kit.Localized<DialogLoginFailedLocalization>(loginFailed), "_textExplain", Kit.Get(dlf, "_text"));

            var dsf = Kit.Add<DialogSignUpFailed>(signUpFailed);
            Kit.Set(dsf, "_text", Kit.Text("Text", signUpFailed));
            Kit.Set(dsf, "_btnBack", Kit.Button("btnBack", signUpFailed));
            Kit.Set(dsf, "_dialogSignUpGO", signUp);
            Kit.Set(Kit.Localized<DialogSignUpFailedLocalization>(signUpFailed), "_textExplain", Kit.Get(dsf, "_text"));

            var dss = Kit.Add<DialogSignUpSuccess>(signUpSuccess);
            Kit.Set(dss, "_textExplain1", Kit.Text("textExplain1", signUpSuccess));
            Kit.Set(dss, "_btnClose", Kit.Button("btnClose", signUpSuccess));
            Kit.Set(dss, "_textExplain2", Kit.Text("textExplain2", signUpSuccess));
            Kit.Set(Kit.Localized<DialogSignUpSuccessLocalization>(signUpSuccess), "_textExplain", Kit.Get(dss, "_textExplain1"));

            var dls = Kit.Add<DialogLoginSuccess>(loginSuccess);
            Kit.Set(dls, "_textExplain1", Kit.Text("textExplain1", loginSuccess));
            // This is the one Text in the account dialogs given a starting string here.
            Kit.Set(dls, "_textNoDataExplain", Kit.Text("textNoDataExplain", loginSuccess, "サーバーにデータがありません。"));
            Kit.Buttons(dls, loginSuccess, "btnYes", "btnNo", "btnClose");
            Kit.Set(dls, "_dialogServerDataOverWriteYes", overYes);
            Kit.Set(dls, "_dialogServerDataOverWriteNo", overNo);
            // i runs from 2 to 4, binding _textExplain2 to _textExplain4. _textExplain1 is set
            // above because the localisation reads it back.
            for (int i = 2; i <= 4; i++)
            {
                Kit.Set(dls, "_textExplain" + i, Kit.Text("textExplain" + i, loginSuccess));
            }
            Kit.Set(Kit.Localized<DialogLoginSuccessLocalization>(loginSuccess), "_textExplain", Kit.Get(dls, "_textExplain1"));

            Kit.Set(Kit.Add<DialogServerDataOverWriteYes>(overYes), "_btnClose", Kit.Button("btnClose", overYes));
            Kit.Localized<DialogServerDataOverWriteYesLocalization>(overYes);
            var dno = Kit.Add<DialogServerDataOverWriteNo>(overNo);
            Kit.Buttons(dno, overNo, "btnYes", "btnNo");
            // The no-overwrite dialog points back to DialogLoginSuccess.
            Kit.Set(dno, "_dialogLoginSuccessGO", loginSuccess);
            Kit.Localized<DialogServerDataOverWriteNoLocalization>(overNo);

            var dle = Kit.Add<DialogLoginError>(loginError);
            Kit.Set(dle, "_textExplain", Kit.Text("Text", loginError));
            Kit.Set(dle, "_btnClose", Kit.Button("btnClose", loginError));
            Kit.Localized<DialogLoginErrorLocalization>(loginError);
            var dlo = Kit.Add<DialogLogout>(logout);
            Kit.Set(dlo, "_textExplain", Kit.Text("Text", logout));
            Kit.Set(dlo, "_btnClose", Kit.Button("btnClose", logout));

            // NiftyNCMBManager must already be in the scene under that name; otherwise Find
            // returns null and GetComponent throws. It is handed the DialogLoginError and
            // DialogLogout components, not their GameObjects.
            var ncmb = GameObject.Find("NiftyNCMBManager").GetComponent<NiftyNCMBManager>();
            Kit.Set(ncmb, "_dialogLoginError", dle);
            Kit.Set(ncmb, "_dialogLogout", dlo);
        }

        /// <summary>A button with a child "Text" (its label; the localisation classes set most).</summary>
        static Button LabelButton(string name, GameObject parent, string label = "")
        {
            // Every caller in this file passes no label, so each Text starts with the empty
            // default.
            var b = Kit.Button(name, parent);
            Kit.Text("Text", b.gameObject, label);
            return b;
        }

        /// <summary>A distinct blank sprite for an inspector sprite field (the art is not here).</summary>
        static Sprite BlankSprite(string name)
        {
            // Each call makes a new 4 by 4 texture and a sprite over its whole rect with a centred
            // pivot, so no two fields share a sprite; the name tells them apart.
            var sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }
    }
}
