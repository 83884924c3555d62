// The generator tool's scene set-up (GenNurieManager, the waku picture, the tool buttons).
using UnityEngine;
using UnityEngine.UI;

namespace NurieHost
{
    public static partial class Scenes
    {
        /// <summary>The stage number the generator works on (GenNurie.NurieNum and the sequence text).</summary>
        public static int GenNurieNum = 1;

        static void BuildGenNurie()
        {
            // As in the editor: a square game view (GenNurie reads nurie{N}_waku{W}x{W} and scans W x W pixels) and
            // the project folder (Application.dataPath's parent) as working directory (GenNurie makes "Assets/Prefabs/...").
            Screen.SetSize(Screen.width, Screen.width);
            System.IO.Directory.SetCurrentDirectory(System.IO.Path.GetDirectoryName(Application.dataPath));

            var camGo = MainCamera();
            camGo.transform.position = new Vector3(0, 0, -100);
            var cam = camGo.GetComponent<Camera>();

            // The picture the generator reads: a renderer whose material's mainTexture GenNurie sets.
            var waku = Kit.Go("waku");
            waku.AddComponent<MeshFilter>();
            waku.AddComponent<MeshRenderer>();

            var canvas = Kit.Canvas("Canvas");
            canvas.AddComponent<CanvasScaler>();
            var btnRoot = Kit.Ui("btnRoot", canvas);
            var dotRoot = Kit.Ui("dotRoot", canvas);
            var dialog = Kit.Ui("dialogNormal", canvas);
            Kit.Text("Text", dialog);
            Kit.Image("Image", dialog);
            var seqText = Kit.Text("genSequanceTxtNumStr", canvas, GenNurieNum.ToString());

            var go = Kit.Go("GenNurieManager");
            var gen = Kit.Add<GenNurie>(go);
            gen.NurieNum = GenNurieNum;
            Kit.Set(gen, "_targetWakuGO", waku);
            Kit.Set(gen, "_camera", cam);
            Kit.Set(gen, "_btnRoot", btnRoot);
            Kit.Add<SaveNurieData>(go);
            var block = Kit.Add<GenNurieBlock>(go);
            Kit.Set(block, "_dotRootGO", dotRoot);
            Kit.Set(block, "_wakuGO", waku);
            Kit.Set(block, "_dialogNormal", dialog);
            Kit.Set(block, "_genSequanceTxtNumStr", GenNurieNum.ToString());
            var dotPng = Kit.Add<SaveDotToPng>(go);
            Kit.Set(dotPng, "_wakuGO", waku);
            Kit.Set(dotPng, "_btnRoot", btnRoot);
            var minDot = Kit.Add<CheckMinDot>(go);
            Kit.Set(minDot, "_dotRootMinCheck", dotRoot);
            Kit.Set(minDot, "_btnRoot", btnRoot);
            Kit.Set(Kit.Add<SequenceListClass>(go), "_genSequanceTxtNumStr", seqText);
            Kit.Add<GenNurieManager>(go);

            var setCanvas = Kit.Add<SetCanvas>(canvas);
            Kit.Set(setCanvas, "_wakuGO", waku);
            Kit.Set(setCanvas, "_btnRootGo", btnRoot);
            Kit.Set(setCanvas, "_dotRootGo", dotRoot);

            // Tool buttons; the inspector-wired ones call their public method from the Button.
            BtnGenNurieData genData = null;
            var bData = Kit.Button("btnGenNurieData", btnRoot, () => genData.GenNurieDataFunc());
            genData = bData.gameObject.AddComponent<BtnGenNurieData>();

            var bSeq = Kit.Button("btnGenNurieDataSequance", btnRoot).gameObject;
            var seq = Kit.Add<BtnGenNurieDataSequance>(bSeq);
            Kit.Set(seq, "_genNurie", gen);
            Kit.Set(seq, "_genNurieBlock", block);

            BtnGenNurieBlock genBlock = null;
            var bBlock = Kit.Button("btnGenNurieBlock", btnRoot, () => genBlock.BtnClickFunc());
            genBlock = Kit.Add<BtnGenNurieBlock>(bBlock.gameObject);
            Kit.Set(genBlock, "_btnRootGO", btnRoot);

            BtnSaveToDotPng savePng = null;
            var bPng = Kit.Button("btnSaveToDotPng", btnRoot, () => savePng.ClickSaveDotToPngFunc());
            savePng = Kit.Add<BtnSaveToDotPng>(bPng.gameObject);
            Kit.Set(savePng, "_wakuGO", waku);
            Kit.Set(savePng, "_btnRoot", btnRoot);

            Kit.Button("btnCheckMinDot", btnRoot, () => minDot.CheckDotMinFunc());
        }
    }
}
