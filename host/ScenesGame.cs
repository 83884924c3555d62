// The Game scene set-up: NurieManager and its sibling components, cameras, the parts root, tool UI and dialogs.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace NurieHost
{
    public static partial class Scenes
    {
        /// <summary>The drawing area (NurieDrawAreaCheck) of the loaded Game scene; `tap` raises its pointer methods.</summary>
        public static NurieDrawAreaCheck DrawArea;

        /// <summary>
        /// Builds the objects first and wires references afterwards; each Kit.Set names a field
        /// exactly, so a renamed field in a game class makes the build throw MissingFieldException
        /// rather than leave the field null.
        /// </summary>
        static void BuildGame()
        {
            // Cameras: the picture's camera (AlphaTest paints through it) and the tool UI's camera.
            var nurieCamGo = MainCamera("nurieCamera");
            // Both cameras sit at z = -100; an orthographic size of 1 makes the picture camera
            // show 2 world units from top to bottom.
            nurieCamGo.transform.position = new Vector3(0, 0, -100);
            var nurieCam = nurieCamGo.GetComponent<Camera>();
            nurieCam.orthographicSize = 1f;
            var mobileTouchCamera = nurieCamGo.AddComponent<BitBenderGames.MobileTouchCamera>();
            // Adding MobileTouchCamera may already bring a TouchInputController, so one is added
            // only when none is present, which avoids a second copy.
            if (nurieCamGo.GetComponent<BitBenderGames.TouchInputController>() == null)
            {
                nurieCamGo.AddComponent<BitBenderGames.TouchInputController>();
            }
            // The tool camera is a plain object without the MainCamera tag; AlphaTest gets it as
            // toolCam.
            var toolCamGo = Kit.Go("toolCamera");
            toolCamGo.transform.position = new Vector3(0, 0, -100);
            var toolCam = toolCamGo.AddComponent<Camera>();

            // Background canvas.
            var bgCanvas = Kit.Canvas("bgCanvas");
            var bgRoot = Kit.Ui("root", bgCanvas);
            Kit.Image("nurieBG", bgRoot);
            Kit.Image("gameBg", bgRoot);

            // The picture: nurieRoot holds nuriePartsRoot (the loader puts blockPartsWakuRoot beside it).
            var nurieRoot = Kit.Go("nurieRoot");
            // partsRoot is the one object given to NurieManager, NurieSetParts, the loader (as
            // both parents), the judge, ToolManager and BtnDebugClearTest.
            var partsRoot = Kit.Go("nuriePartsRoot", nurieRoot);

            // Tool canvas.
            var tool = Kit.Canvas("ToolCanvas");
            var toolRoot = Kit.Ui("root", tool);
            // btnSetting has an Image and BtnSetting but no Button; it is found again by name to
            // wire its DialogManager and ToolManager's _btnSettingGO.
            Kit.Image("btnSetting", toolRoot).gameObject.AddComponent<BtnSetting>();
            SceneButton("btnBack", toolRoot, Game, SelectStage);
            // The bottom tool buttons (NurieManager and GameClearManager hide their root on a clear and in browse mode).
            var bottom = Kit.Ui("bottomBtnRoot", tool);
            var btnUndo = Kit.Button("btnUndo", bottom).gameObject;
            var btnHint = Kit.Button("btnHint", bottom).gameObject;
            var btnWhiteCheck = Kit.Button("btnWhiteCheck", bottom).gameObject;
            var btnResetPos = Kit.Button("btnResetScaleAndPos", bottom).gameObject;
            // The debug clear button sits under toolRoot, not bottomBtnRoot, so hiding the bottom
            // root leaves it in place.
            var btnDebugClear = Kit.Button("btnDebugClearTest", toolRoot).gameObject;
            // Debug display (shown by ToolManager only in debug mode: names holding "debug").
            var debugRoot = Kit.Ui("debugRoot", toolRoot);
            Kit.Text("debugBlockNumText", debugRoot);

            var editModeRoot = Kit.Ui("colorEditModeRoot", tool);
            var colorPutRoot = Kit.Ui("colorPutRoot", editModeRoot);
            // The second gameBg is nested inside the toolBg Image, not placed beside it.
            Kit.Image("gameBg", Kit.Image("toolBg", colorPutRoot).gameObject);
            var scroll = Kit.Ui("Scroll View", colorPutRoot);
            var scrollRect = scroll.AddComponent<ScrollRect>();
            var btnColorParent = Kit.Ui("Content", Kit.Ui("Viewport", scroll));
            // The scroll bars are not attached to the ScrollRect here; ToolManager receives them
            // as _scrollHBar and _scrollVBar.
            var hBar = Kit.Ui("Scrollbar Horizontal", scroll);
            var vBar = Kit.Ui("Scrollbar Vertical", scroll);
            var colorEditRoot = Kit.Ui("colorEditRoot", editModeRoot);
            Kit.Image("toolBg", colorEditRoot);
            var btnChangeColorMode = Kit.Button("btnChangeColorMode", colorPutRoot);

            var drawArea = Kit.Image("drawArea", tool).gameObject;
            // DrawArea is a static field, so each Game build overwrites it with the newest drawing
            // area.
            DrawArea = drawArea.AddComponent<NurieDrawAreaCheck>();
            var nowLoading = Kit.Ui("nowLoading", tool);

            // Hint display.
            var hintRoot = Kit.Ui("hintDspRoot", tool);
            var hintText = Kit.Text("hintCntText", hintRoot);
            var btnHintBack = Kit.Button("btnHintBack", hintRoot).gameObject;
            // NurieHintCntManager's own back button (it also hides the outlines), apart from BtnHintBack's.
            var btnHintModeBack = Kit.Button("btnHintModeBack", hintRoot);
            // Localized wires Image fields whose names match objects; _btnBackHint becomes
            // "btnBackHint", which does not match btnHintBack, so it is set by hand afterwards.
            Kit.Set(Kit.Localized<GameHintModeLocalizatoin>(hintRoot), "_btnBackHint", btnHintBack.GetComponent<Image>());
            var gameBgGray = Kit.Ui("gameBgGray", tool);
            var dialogRemainWhite = Kit.Ui("dialogRemainWhite", tool);
            var whiteRoot = Kit.Ui("whiteCheckDspRoot", tool);
            // This whiteBlockCntText belongs to the white check panel; the hint manager gets a
            // second Text of the same name under toolRoot.
            var whiteText = Kit.Text("whiteBlockCntText", whiteRoot);
            var btnWhiteBack = Kit.Button("btnWhiteCheckBack", whiteRoot);

            // Game clear panel.
            var clearRoot = Kit.Ui("gameClearRoot", tool);
            var btnOK = Kit.Button("btnOK", clearRoot);
            // The share call tells Twitter from Instagram by the button's name ("Twitter" / "Insta").
            var btnShare = Kit.Button("btnShareTwitter", clearRoot);
            var btnInsta = Kit.Button("btnInsta", clearRoot);
            var btnCameraRoll = Kit.Button("btnCameraRoll", clearRoot);
            var txtClear1 = Kit.Image("txtGameClear1", clearRoot);
            var txtClear2 = Kit.Image("txtGameClear2", clearRoot);
            // Localized runs after the clear panel's buttons and images exist, so a field named
            // after one of them (for example "_txtGameClear1" for txtGameClear1) finds that object
            // instead of renaming its placeholder.
            Kit.Localized<GameClearLocalization>(clearRoot);
            // The illustration request panel starts inactive; GameClearManager gets it as
            // _illustRequestRootGO.
            var illust = Kit.Ui("illustRequestRoot", clearRoot, false);
            var illustBG = Kit.Ui("illustRequestBG", illust);
            Kit.Button("btnRequest", illustBG);
            Kit.Button("btnClose", illustBG);

            // Browse mode (after a clear).
            var browseRoot = Kit.Ui("browseModeRoot", tool);
            var browse = Kit.Add<BrowseModeManager>(browseRoot);
            // Browse mode has its own btnCameraRoll, btnShareTwitter and btnInsta; Find on
            // browseRoot returns this copy, not the one under gameClearRoot.
            Kit.Set(browse, "_btnCamRoll", Kit.Button("btnCameraRoll", browseRoot));
            Kit.Set(browse, "_btnShare", Kit.Button("btnShareTwitter", browseRoot));
            Kit.Set(browse, "_btnInsta", Kit.Button("btnInsta", browseRoot));
            Kit.Set(Kit.Localized<BrowseModeLocalization>(browseRoot), "_btnCamRoll", browseRoot.transform.Find("btnCameraRoll").GetComponent<Image>());

            // Dialogs.
            var dialogs = Kit.Ui("DialogRoot", tool);
            var dialogError = Kit.Ui("DialogError", dialogs);
            Kit.Text("Text", dialogError);
            Kit.Image("btnYes", dialogError);
            // The error dialog's close button deactivates the dialog directly; btnYes above is an
            // Image without a Button.
            Kit.Button("btnClose", dialogError, () => dialogError.SetActive(false));
            var dialogReset = Kit.Ui("DialogResetInStageClear", dialogs);
            Kit.Text("clearTimeText", dialogReset);
            // Two BtnNurieReset objects with the same name exist, one per dialog, and each is
            // given NurieManager separately further down.
            var btnResetInClear = Kit.Add<BtnNurieReset>(Kit.Button("btnNurieReset", dialogReset).gameObject);
            Kit.Add<BtnBrowse>(Kit.Button("btnBrowse", dialogReset).gameObject);
            Kit.Add<BtnCloseClearResetDialog>(Kit.Button("btnClose", dialogReset).gameObject);
            Kit.Set(Kit.Localized<DialogGameNurieResetLocalization>(dialogReset), "_btnReset", btnResetInClear.GetComponent<Image>());
            // The image generation dialog starts inactive, unlike the error, reset and setting
            // dialogs.
            var dialogImageGen = Kit.Ui("DialogNurieClearImageGen", dialogs, false);
            var imageGen = Kit.Add<DialogNurieClearImageGen>(dialogImageGen);
            Kit.Set(imageGen, "_btnYes", LabelButton("btnYes", dialogImageGen, "OK"));
            var dialogSetting = Kit.Ui("DialogSetting", dialogs);
            Kit.Image("btnClose", dialogSetting).gameObject.AddComponent<BtnDialogClose>();
            Kit.Add<BtnNurieColorReset>(Kit.Button("btnNurieColorReset", dialogSetting).gameObject);
            var btnResetInSetting = Kit.Add<BtnNurieReset>(Kit.Button("btnNurieReset", dialogSetting).gameObject);
            Kit.Set(Kit.Localized<DialogGameSettingLocalization>(dialogSetting), "_btnReset", btnResetInSetting.GetComponent<Image>());
            var dialogPinch = Kit.Ui("DialogPinch", dialogs, false);
            Kit.ButtonWith<BtnCloseDialogPinch>("btnClose", dialogPinch);
            Kit.Localized<DialogPinchLocalization>(dialogPinch);
            var dialogLoadError = Kit.Ui("DialogLoadAssetError", dialogs);

            // The colour button prefab ToolManager instantiates (it adds the Button itself).
            var btnColorPrefab = Kit.Asset("btnColor");
            // The colour button template lives outside every scene. ToolManager gets it as
            // _btnColorPrefab. The template has Images named front and back and children named
            // selectBox and selectPen, but no Button.
            btnColorPrefab.AddComponent<RectTransform>();
            Kit.Image("front", btnColorPrefab);
            Kit.Image("back", btnColorPrefab);
            Kit.Ui("selectBox", btnColorPrefab);
            Kit.Ui("selectPen", btnColorPrefab);

            // Scene managers found by name.
            Particles();
            // DialogManager is a manager type, so Kit.Add leaves other components' DialogManager
            // fields null; it is wired here to BtnSetting and later to the loader as
            // _dialogManger.
            var dialogManager = Kit.Add<DialogManager>(Kit.Go("DialogManager"));
            Kit.Set(dialogManager, "_dialogErrorGO", dialogError);
            Kit.Set(dialogManager, "_dialogResetDialogInStageClear", dialogReset);
            Kit.Set(dialogManager, "_dialogNurieClearImageGenFunc", dialogImageGen);
            Kit.Set(dialogManager, "_dialogSetting", dialogSetting);
            Kit.Set(toolRoot.transform.Find("btnSetting").GetComponent<BtnSetting>(), "_dialogManager", dialogManager);

            // NurieManager and its siblings, in this order (NurieManager.Start must run first).
            var go = Kit.Go("NurieManager");
            // Every sibling is added before any field is wired, so each Set below finds its target
            // already on the object.
            var nm = Kit.Add<NurieManager>(go);
            var setParts = Kit.Add<NurieSetParts>(go);
            var loader = Kit.Add<NurieLoadAssetBundle>(go);
            var judge = Kit.Add<NurieJudegeManager>(go);
            var hint = Kit.Add<NurieHintCntManager>(go);
            Kit.Add<NurieLineManager>(go);
            var put = Kit.Add<NuriePutColorManager>(go);
            // GamePuzzleColorList, NurieSetParts, NurieLoadAssetBundle and NurieNameList count as
            // managers in Kit, so fields of those types elsewhere start null and need the explicit
            // Sets below, such as colors for ToolManager, ColorEditModeManager and
            // BtnDebugClearTest.
            var colors = Kit.Add<GamePuzzleColorList>(go);
            var toolManager = Kit.Add<ToolManager>(go);
            var clear = Kit.Add<GameClearManager>(go);
            Kit.Add<NurieNameList>(go);
            var white = Kit.Add<NurieWhiteCheckManager>(go);

            Kit.Set(nm, "_nuriePartsRoot", partsRoot);
            Kit.Set(nm, "_nurieCamera", nurieCam);
            Kit.Set(nm, "_nowLoadingGO", nowLoading);
            Kit.Set(nm, "_dialogErrorGO", dialogError);
            Kit.Set(nm, "_dialogPinchGO", dialogPinch);
            Kit.Set(nm, "_browseModeRootGO", browseRoot);
            Kit.Set(nm, "_btnColorRoot", colorPutRoot);
            Kit.Set(nm, "_bottomBtnRoot", bottom);
            Kit.Set(nm, "_nurieNum", 1);

            // The three flags choose asset-bundle loading over prefab loading, with
            // IsReWritePrefab off; Set reaches that field by name just like the underscored ones.
            Kit.Set(setParts, "_isLoadAssetBundle", true);
            Kit.Set(setParts, "_isLoadPrefab", false);
            Kit.Set(setParts, "IsReWritePrefab", false);
            Kit.Set(setParts, "_partsRootGo", partsRoot);

            Kit.Set(loader, "_nurieManager", nm);
            Kit.Set(loader, "_nurieParent", partsRoot);
            Kit.Set(loader, "_nuriePartsParent", partsRoot);
            // The field name is _dialogManger as written; Set matches names exactly and throws
            // MissingFieldException on any mismatch.
            Kit.Set(loader, "_dialogManger", dialogManager);
            Kit.Set(loader, "_dialogLoadAssetError", dialogLoadError);
            Kit.Set(loader, "_nowLoadingGO", nowLoading);
            // Scenes.AssetUrl is read when the scene is built, so changing it affects only Game
            // builds that start afterwards.
            Kit.Set(loader, "_assetURL", AssetUrl);

            Kit.Set(judge, "_nuriePartsGO", partsRoot);
            Kit.Set(judge, "_hintTxtGO", hintText.gameObject);

            Kit.Set(hint, "_hintDspRootGO", hintRoot);
            Kit.Set(hint, "_gameBgGray", gameBgGray);
            Kit.Set(hint, "_dialogRemainWhite", dialogRemainWhite);
            Kit.Set(hint, "_hintCntText", hintText);
            // The unpainted count the white check and the hint write (NurieWhiteCheckManager's panel is never shown).
            Kit.Set(hint, "_whiteBlockCntText", Kit.Text("whiteBlockCntText", toolRoot));
            Kit.Set(hint, "_btnBack", btnHintModeBack);

            Kit.Set(colors, "_nurieManager", nm);

            Kit.Set(toolManager, "_nurieManager", nm);
            Kit.Set(toolManager, "_btnColorPrefab", btnColorPrefab);
            Kit.Set(toolManager, "_btnColorParent", btnColorParent);
            Kit.Set(toolManager, "_scrollRect", scrollRect);
            Kit.Set(toolManager, "_scrollHBar", hBar);
            Kit.Set(toolManager, "_scrollVBar", vBar);
            Kit.Set(toolManager, "_toolRootGO", toolRoot);
            Kit.Set(toolManager, "_colorPutRootGO", colorPutRoot);
            Kit.Set(toolManager, "_colorEditRootGO", colorEditRoot);
            Kit.Set(toolManager, "_mobileTouchCamera", mobileTouchCamera);
            Kit.Set(toolManager, "_gamePuzzleColorList", colors);
            Kit.Set(toolManager, "_nuriePartsRoot", partsRoot);
            Kit.Set(toolManager, "_btnChangeColorMode", btnChangeColorMode);
            // These lookups rely on the names btnSetting and btnBack given near the top of the
            // tool canvas.
            Kit.Set(toolManager, "_btnSettingGO", toolRoot.transform.Find("btnSetting").gameObject);
            Kit.Set(toolManager, "_btnBackGO", toolRoot.transform.Find("btnBack").gameObject);

            Kit.Set(clear, "_btnColorRootGO", colorPutRoot);
            Kit.Set(clear, "_btnBottomRootGO", bottom);
            Kit.Set(clear, "_gameClearRootGO", clearRoot);
            Kit.Set(clear, "_illustRequestRootGO", illust);
            Kit.Set(clear, "_btnOK", btnOK);
            Kit.Set(clear, "_btnShare", btnShare);
            Kit.Set(clear, "_btnInsta", btnInsta);
            Kit.Set(clear, "_btnCameraRoll", btnCameraRoll);
            Kit.Set(clear, "_txtGameClear1", txtClear1);
            Kit.Set(clear, "_txtGameClear2", txtClear2);

            Kit.Set(white, "_whiteCheckDspRootGO", whiteRoot);
            Kit.Set(white, "_whiteBlockCntText", whiteText);
            Kit.Set(white, "_btnWhiteCheckBack", btnWhiteBack);

            Kit.Set(browse, "_gameClearManager", clear);
            Kit.Set(btnResetInClear, "_nurieManager", nm);
            Kit.Set(btnResetInSetting, "_nurieManager", nm);

            // The colour edit mode panel.
            var cem = Kit.Add<ColorEditModeManager>(colorEditRoot);
            Kit.Set(cem, "_nurieManager", nm);
            Kit.Set(cem, "_toolManager", toolManager);
            Kit.Set(cem, "_nuriePutColorManager", put);
            Kit.Set(cem, "_gamePuzzleColorList", colors);
            // Four colour edit buttons, btnEditColor0 to btnEditColor3, each with PreviewGraphic
            // on its front and back Images, are passed as one array.
            var editButtons = new GameObject[4];
            for (int i = 0; i < editButtons.Length; i++)
            {
                var b = Kit.Button("btnEditColor" + i, colorEditRoot).gameObject;
                Kit.Image("front", b).gameObject.AddComponent<AdvancedColorPicker.PreviewGraphic>();
                Kit.Image("back", b).gameObject.AddComponent<AdvancedColorPicker.PreviewGraphic>();
                Kit.Ui("selectBox", b);
                editButtons[i] = b;
            }
            Kit.Set(cem, "_btnEditColorGOArr", editButtons);
            // Buttons makes btnResetColor, btnCancelColor, btnDecideColor and btnChangeBgColor
            // under colorEditRoot and fills the matching underscored fields.
            Kit.Buttons(cem, colorEditRoot, "btnResetColor", "btnCancelColor", "btnDecideColor", "btnChangeBgColor");
            var picker = Kit.Ui("ColorPicker", colorEditRoot).AddComponent<AdvancedColorPicker.ColorPicker>();
            Kit.Set(cem, "_targetColorPickerComp", picker);
            // The HSV bar is an Image inside the picker object and is given that same ColorPicker.
            Kit.Set(Kit.Add<ColorEditHSVBar>(Kit.Image("hsvBar", picker.gameObject).gameObject), "_colorPicker", picker);
            // ToolManager can only be given the edit panel once ColorEditModeManager exists, hence
            // this late Set.
            Kit.Set(toolManager, "_colorEditModeManager", cem);

            // Tool buttons.
            Kit.Set(Kit.Add<BtnUndo>(btnUndo), "_nuriePutColorManager", put);
            // The first Set's result is not kept, so the same BtnUndo is fetched again for its
            // second field.
            Kit.Set(btnUndo.GetComponent<BtnUndo>(), "_nurieManager", nm);
            Kit.Set(Kit.Add<BtnHint>(btnHint), "_nurieManager", nm);
            Kit.Set(Kit.Add<BtnWhiteCheck>(btnWhiteCheck), "_nurieManager", nm);
            Kit.Set(Kit.Add<BtnResetScaleAndPos>(btnResetPos), "_nurieManager", nm);
            Kit.Set(Kit.Add<BtnHintBack>(btnHintBack), "_hintCntManager", hint);
            var debugClear = Kit.Add<BtnDebugClearTest>(btnDebugClear);
            Kit.Set(debugClear, "_nurieManager", nm);
            Kit.Set(debugClear, "_blockPartsRootGO", partsRoot);
            Kit.Set(debugClear, "_gamePuzzleColorList", colors);
            // GameLocalization sits on the whole ToolCanvas, so its search by name covers every
            // object under it at any depth; _btnResetPosition does not match btnResetScaleAndPos
            // and is set by hand.
            Kit.Set(Kit.Localized<GameLocalization>(tool), "_btnResetPosition", btnResetPos.GetComponent<Image>());

            // The picture camera's painting component.
            var alpha = Kit.Add<AlphaTest>(nurieCamGo);
            // The painting component on the picture camera gets both cameras and the hint manager.
            Kit.Set(alpha, "myCam", nurieCam);
            Kit.Set(alpha, "toolCam", toolCam);
            Kit.Set(alpha, "_hintCntManager", hint);

            // The rewarded-video button among the tools (its dialogs open on ToolCanvas), and the ink count whose
            // explanation the reward's close asks for (the explanation shows only in Title and SelectStage).
            AdMovie(toolRoot);
            // The AdMovie call above repeats the Title set-up under toolRoot with its own
            // AdMovieManager; the ink button here is built as in the Title.
            var ink = Kit.Button("inkManager", toolRoot).gameObject;
            Kit.Set(Kit.Add<InkManager>(ink), "_inkText", Kit.Text("inkText", ink, "000"));
            // Unlike the Title, this ink dialog sits in DialogRoot with Yes and No wired but no
            // localisation component.
            var dialogInk = Kit.Ui("DialogInkExplain", dialogs);
            Kit.Buttons(Kit.Add<BtnDialogInkExplain>(dialogInk), dialogInk, "btnYes", "btnNo");
            Kit.Set(Kit.Add<BtnShowDialogInkExplain>(ink), "_dialogInkExplainGO", dialogInk);

            // Accounts' cloud save (GameClearManager saves the clear through it when it is in the scene).
            Kit.Add<NiftyNCMBManager>(Kit.Go("NiftyNCMBManager"));
            FileBrokenDialogPrefab();
        }

        /// <summary>Resources "Dialog/CanvasDialogNurieStatusFileBroken": the corrupt-save dialog NurieManager instantiates.</summary>
        static void FileBrokenDialogPrefab()
        {
            // RealPrefab receives the Resources path and a callback that fills the template's
            // root.
            RealPrefab("Dialog/CanvasDialogNurieStatusFileBroken", prefab =>
            {
                // The template is its own Canvas with a CanvasScaler; the dialog keeps that Canvas
                // in _canvas, and its Text, Yes and No sit under animeRoot, which is also wired as
                // _animeRootGo.
                var canvas = prefab.AddComponent<Canvas>();
                prefab.AddComponent<CanvasScaler>();
                var animeRoot = Kit.Ui("animeRoot", prefab);
                Kit.Text("Text", animeRoot);
                var dialog = prefab.AddComponent<DialogNurieStatusFileBroken>();
                Kit.Set(dialog, "_canvas", canvas);
                Kit.Buttons(dialog, animeRoot, "btnYes", "btnNo");
                Kit.Set(dialog, "_animeRootGo", animeRoot);
            });
        }
    }
}
