/*
 * Loads the generated block-parts prefab for the current NurieNum and puts it under
 * _dotRootMinCheck in place of the previous children. It then marks every block part whose info
 * rect area is under 16: that part's dots turn red and each logs an error a few seconds later.
 * Dots of larger parts turn yellow and are deactivated. If no part is too small, a success message
 * is logged, and SaveCaptureFunc is started in either case; both capture coroutines only wait for
 * the end of the frame.
 */
using System.Collections;
using UnityEngine;

public class CheckMinDot : MonoBehaviour
{

    [SerializeField]
    private GameObject _dotRootMinCheck;

    [SerializeField]
    private GameObject _btnRoot;

    private GenNurie _genNurie;

    // Use this for initialization
    void Start()
    {
        _genNurie = GameObject.Find("GenNurieManager").GetComponent<GenNurie>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CheckDotMinFunc()
    {

        _btnRoot.SetActive(false);

        // ブロックパーツ作成
        string folderPath = _genNurie.GetNurieBlockPrefabFolderPathFunc();
        string prefabPath = folderPath + "/nurie" + _genNurie.NurieNum + "Prefab";

        // Resources.Load takes a path relative to a Resources folder, without extension, so an
        // Assets/Resources/ prefix is stripped; a path without that prefix is left unchanged.
        prefabPath = prefabPath.Replace("Assets/Resources/", string.Empty);
        Debug.Log("prefabPath : " + prefabPath);
        Object dotPrefab = Resources.Load(prefabPath);
        // When nothing loads, dotPrefabsTmpGO is null and the method ends after clearing the old
        // children.
        GameObject dotPrefabsTmpGO = dotPrefab != null ? Instantiate(dotPrefab) as GameObject : null;

        // ドットルートの子要素を削除する
        if (_dotRootMinCheck.transform.childCount != 0)
        {
            // Destroy is deferred to the end of the frame, so destroying children while iterating
            // the transform does not disturb the loop.
            foreach (Transform child in _dotRootMinCheck.transform)
            {

                Destroy(child.gameObject);

            }
        }


        if (dotPrefabsTmpGO != null)
        {
            // Setting transform.parent keeps the world transform, so local position and scale are
            // reset afterwards to put the prefab at the root's origin at unit scale.
            dotPrefabsTmpGO.transform.parent = _dotRootMinCheck.transform;
            dotPrefabsTmpGO.transform.localPosition = Vector3.zero;
            dotPrefabsTmpGO.transform.localScale = Vector3.one;


            //-----------------

            bool isMinChk = false;
            // Threshold on width × height of a block part's info rect: 3 × 5 = 15 is flagged,
            // while 4 × 4 = 16 is not.
            int minSize = 16;


            int i;
            int blockPartsCnt = dotPrefabsTmpGO.transform.childCount;

            for (i = 0; i < blockPartsCnt; i++)
            {

                // 表示・非表示
                Transform blockParts = dotPrefabsTmpGO.transform.GetChild(i);
                BlockPartsClass blockPartsClass = blockParts.GetComponent<BlockPartsClass>();
                Rect blockPartsInfo = blockPartsClass.GetInfoRect();

                int j;
                int childCnt = blockParts.transform.childCount;
                for (j = 0; j < childCnt; j++)
                {

                    Transform ch = blockParts.transform.GetChild(j);
                    Renderer chRenderer = ch.GetComponent<Renderer>();

                    // 小さすぎるパーツなので、赤く出す
                    if (blockPartsInfo.width * blockPartsInfo.height < minSize)
                    {
                        // ここきたら書き出さない。
                        if (chRenderer)
                        {
                            isMinChk = true;
                            // Renderer.material makes a per-renderer material copy, so only this
                            // dot turns red.
                            chRenderer.material.color = Color.red;

                            // Each flagged dot logs after 3 + 0.1 × its child index seconds, so
                            // index 5 logs at 3.5 s. locStr is copied here so each message names
                            // its own block part.
                            int chCnt = j;
                            string locStr = blockParts.name;

                            StartCoroutine(DelayMethod(3f + 0.1f * chCnt, () => {

                                Debug.LogError("ピクセル領域が小さすぎますよ。" + locStr);

                            }));

                        }
                    }
                    else
                    {
                        if (chRenderer)
                        {
                            chRenderer.material.color = Color.yellow;

                        }
                        // Dots of large-enough parts are hidden, which leaves only the red ones
                        // visible.
                        ch.gameObject.SetActive(false);
                    }

                }

            }

            if (isMinChk == false)
            {
                Debug.LogError("小さすぎる領域はないぜ！　Good Job!!");
            }


            //-----------------------

            StartCoroutine(SaveCaptureFunc("dotCheck"));
        }

    }




    public IEnumerator DebugSaveCaptureFunc(string path)
    {
        yield return new WaitForEndOfFrame();
    }
    public IEnumerator SaveCaptureFunc(string fileName)
    {
        yield return new WaitForEndOfFrame();

    }

    private IEnumerator DelayMethod(float waitTime, System.Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }




}
