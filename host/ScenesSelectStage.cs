// The SelectStage scene set-up: the gallery (stage cards and page buttons), its dialogs and managers.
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
            scroll.AddComponent<Image>();
            scroll.AddComponent<ScrollRect>();
            var viewport = Kit.Ui("Viewport", scroll);
            var content = Kit.Ui("Content", viewport);

            // The gallery page buttons (BtnGameLevel adds its own Button).
            var btnScroll = Kit.Ui("Scroll View btn gallery", canvas);
            btnScroll.AddComponent<ScrollRect>();
            var galleryContent = Kit.Ui("Content", Kit.Ui("Viewport", btnScroll));
            galleryContent.AddComponent<HorizontalLayoutGroup>();
            Kit.Image("selectWaku", canvas);

            var bottom = Kit.Ui("bottom", canvas);
            var ink = Kit.Button("inkManager", canvas).gameObject;
            Kit.Set(Kit.Add<InkManager>(ink), "_inkText", Kit.Text("inkText", ink, "000"));

            var dialogRoot = Kit.Ui("DialogRoot", canvas);
            var dialogInk = Kit.Ui("DialogInkExplain", dialogRoot);
            var inkDialog = Kit.Add<BtnDialogInkExplain>(dialogInk);
            Kit.Set(inkDialog, "_btnYes", Kit.Button("btnYes", dialogInk));
            Kit.Set(inkDialog, "_btnNo", Kit.Button("btnNo", dialogInk));
            Kit.Set(Kit.Add<BtnShowDialogInkExplain>(ink), "_dialogInkExplainGO", dialogInk);

            var review = Kit.Ui("DialogReview", dialogRoot);
            Kit.Ui("dialog", review);
            var dr = Kit.Add<DialogReview>(review);
            Kit.Set(dr, "_btnYes", Kit.Image("btnYes", review).gameObject);
            Kit.Set(dr, "_btnNo", Kit.Image("btnNo", review).gameObject);

            var clearTime = Kit.Ui("DialogStageClearTime", dialogRoot);
            var dct = Kit.Add<DialogStageClearTime>(clearTime);
            Kit.Set(dct, "_btnClose", Kit.Button("btnClose", clearTime));
            Kit.Set(dct, "_txtClearTime", Kit.Text("txtClearTime", clearTime));
            Kit.Set(dct, "_txtBestTime", Kit.Text("txtBestTime", clearTime));

            var networkError = Kit.Ui("DialogNetworkError", dialogRoot, false);
            Kit.Text("Text", networkError);
            Kit.Button("btnClose", networkError, () => networkError.SetActive(false));
            var nowLoading = Kit.Ui("nowLoading", canvas);

            AdMovie(canvas);

            var particleGo = Kit.Go("ParticleManager");
            var particles = Kit.Add<ParticleManager>(particleGo);

            var managerGo = Kit.Go("StageSelectManager");
            var m = Kit.Add<StageSelectManager>(managerGo);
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
            foreach (string d in new[] { "_dialogShortageInkNumGO", "_dialogUnlcokColorEditGO", "_dialogUnlcokColorEditEndGO",
                "_dialogUnlcokColorEditAnnounceGO", "_dialogUnLockPremiumGallery", "_dialogAdMovieNurie" })
            {
                Kit.Set(m, d, Kit.Ui(d.TrimStart('_').Replace("GO", ""), dialogRoot, false));
            }

            for (int level = 0; level < NormalGalleryPages; level++)
            {
                GalleryButton(galleryContent, "btnGallery" + (level + 1), level, m);
            }
            GalleryButton(galleryContent, "btnGallery50000", NormalGalleryPages, m);
            GalleryButton(galleryContent, "btnGallery1000", 0, m);
            GalleryButton(galleryContent, "btnGallery4000", 0, m);

            var back = SceneButton("btnBack", canvas, SelectStage, Title);
        }

        static void GalleryButton(GameObject parent, string name, int level, StageSelectManager m)
        {
            var go = Kit.Image(name, parent).gameObject;
            Kit.Text("Text", go, name.Replace("btnGallery", ""));
            var b = Kit.Add<BtnGameLevel>(go);
            Kit.Set(b, "_gameLevel", level);
            Kit.Set(b, "_stageSelectManager", m);
        }

        /// <summary>The stage card prefab StageSelectManager instantiates ten times a page.</summary>
        static GameObject StageCardPrefab()
        {
            var card = Kit.Asset("stagePrefab");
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
            return card;
        }
    }
}
