/*
 * Grows block parts across a grid of dot GameObjects named dot{N}, where N = row × Screen.width +
 * column, so neighbours are N ± 1 and N ± Screen.width. SetColliderFunc gives a dot a disabled
 * trigger BoxCollider2D. SetRigidBodyFunc later adds a kinematic Rigidbody2D, enables that
 * collider, and activates the four neighbours along with their colliders. When a neighbour's
 * trigger touches a growing dot, OnTriggerEnter2D hands it to SetNextDotRigidBodyFunc, which makes
 * it grow in turn and moves it under the current blockParts{N} object. From the second FixedUpdate
 * after growing, dots whose existing neighbours are all active lose their physics components.
 */
using System.Collections;
using UnityEngine;

public class DotCollider : MonoBehaviour
{
    private BoxCollider2D _collider;
    private Rigidbody2D _rigidBody;

    private bool isHitCollider;


    /// <summary>
    /// Fetched in Start and again in SetColliderFunc, so it is already set when SetColliderFunc
    /// runs before Start.
    /// </summary>
    private GenNurieBlock _genNurieBlock;
    // Use this for initialization
    void Start()
    {
        _genNurieBlock = GameObject.Find("GenNurieManager").GetComponent<GenNurieBlock>();
    }
    

    public void SetColliderFunc()
    {
        _genNurieBlock = GameObject.Find("GenNurieManager").GetComponent<GenNurieBlock>();

        // SetRigidBodyFunc enables _collider without checking it, so this method must have run on
        // the same dot first.
        _collider = gameObject.AddComponent<BoxCollider2D>();

        _collider.isTrigger = true;
        // The Vector3 converts to the Vector2 size with z dropped, giving a 1.25 × 1.25 box in
        // local units.
        _collider.size = new Vector3(1.25f, 1.25f, 1.0f);
        _collider.enabled = false;

    }

    //RigidBodyの追加
    public void SetRigidBodyFunc()
    {
        // This guard makes growth happen once per dot, so repeated trigger contacts neither add a
        // second body nor redo the neighbour step.
        if (!gameObject.GetComponent<Rigidbody2D>())
        {
            gameObject.SetActive(true);


            _rigidBody = gameObject.AddComponent<Rigidbody2D>();
            // A kinematic body is not moved by gravity or contacts, but it still lets this dot's
            // trigger report overlaps.
            _rigidBody.isKinematic = true;
            _collider.enabled = true;


            SetUDLRColliderActiveFun();

            // Resetting the counter makes the interior check in FixedUpdate start over for this
            // dot.
            _updateCnt = 0;
        }

    }

    //四方にあるドットのコライダーをアクティブにする
    private void SetUDLRColliderActiveFun()
    {
        // ドットの番号を取得
        int dotNum = int.Parse(gameObject.name.Replace("dot", string.Empty));

        // 画面の横長さ
        int screenWidth = Screen.width;


        // N is parsed from the name, so any name other than dot followed by digits throws
        // FormatException. With Screen.width 100, dot250 looks up 350, 150, 251 and 249.
        GameObject upGO = _genNurieBlock.GetDotGOFunc(dotNum + screenWidth);
        GameObject bottomGO = _genNurieBlock.GetDotGOFunc(dotNum - screenWidth);
        GameObject rightGO = _genNurieBlock.GetDotGOFunc(dotNum + 1);
        GameObject leftGO = _genNurieBlock.GetDotGOFunc(dotNum - 1);

        // Missing neighbours are skipped. Present ones are activated even when they have no
        // BoxCollider2D to enable.
        if (upGO)
        {
            upGO.gameObject.SetActive(true);
            BoxCollider2D _collider = upGO.GetComponent<BoxCollider2D>();
            if (_collider)
            {
                _collider.enabled = true;
            }
        }

        if (bottomGO)
        {
            bottomGO.gameObject.SetActive(true);
            BoxCollider2D _collider = bottomGO.GetComponent<BoxCollider2D>();
            if (_collider)
            {
                _collider.enabled = true;
            }
        }

        if (rightGO)
        {
            rightGO.gameObject.SetActive(true);
            BoxCollider2D _collider = rightGO.GetComponent<BoxCollider2D>();
            if (_collider)
            {
                _collider.enabled = true;
            }
        }

        if (leftGO)
        {
            leftGO.gameObject.SetActive(true);
            BoxCollider2D _collider = leftGO.GetComponent<BoxCollider2D>();
            if (_collider)
            {
                _collider.enabled = true;
            }
        }
    }


    // Update is called once per frame
    void Update()
    {



    }

    private void OnTriggerEnter2D(Collider2D collider)
    {

        if (!_genNurieBlock)
        {
            return;
        }

        // Contacts arriving before _genNurieBlock is found are ignored, and so are contacts from
        // dots already parented under the part being grown, so those dots are not registered
        // again.
        int blockPartsNumInfo = _genNurieBlock.GetBlockPartsNumFunc();

        GameObject hitColliderGO = collider.gameObject;

        if (hitColliderGO.transform.parent.name == "blockParts" + blockPartsNumInfo)
        {
            return;
        }
        SetNextDotRigidBodyFunc(hitColliderGO);

    }



    //次に作るドットのCollider,RigidBodyをつける
    private void SetNextDotRigidBodyFunc(GameObject go)
    {

        int blockPartsNumInfo = _genNurieBlock.GetBlockPartsNumFunc();


        // Growth comes first, then the dot is recorded in the part's BlockPartsClass arrays,
        // reparented, and reported to GenNurieBlock through DotInfo.
        go.GetComponent<DotCollider>().SetRigidBodyFunc();

        // GameObject.Find only matches active objects, so blockParts{N} must be active. The go
        // must also carry both DotCollider and DotInfo.
        Transform bpPare = GameObject.Find("blockParts" + blockPartsNumInfo).transform;

        BlockPartsClass blockPartsClassComp = bpPare.gameObject.GetComponent<BlockPartsClass>();

        int dotNum = go.GetComponent<DotInfo>().DotNum;
        blockPartsClassComp.SetBelongDotGOArr(go, dotNum);
        blockPartsClassComp.SetBelongDotNumArr(dotNum);


        // ドットの体裁を整える。
        go.transform.parent = bpPare;
        go.GetComponent<DotInfo>().SetPlacementDotNumFunc();

    }

    //ブロックパーツRect計算のため、孤独なドットRigidBodyを破棄する
    //Update
    int _updateCnt;

    private void FixedUpdate()
    {
        // 描画されてなければ終了
        if (!_rigidBody)
        {
            return;
        }


        // The counter reads 1 on the first step and 2 on the second; the check begins there and
        // repeats every step until this component is destroyed.
        _updateCnt++;
        if (_updateCnt > 1)
        {
            DestroyDotChildRigidBodyFunc();
        }

    }


    /// <summary>
    /// 上下左右を調べて、周りが埋まっている時はDestroyする
    /// </summary>
    private void DestroyDotChildRigidBodyFunc()
    {
        // blockParts配下だったら
        Transform goParent = transform.parent;
        // Only dots already moved under a blockParts object are checked; transform.parent must not
        // be null here.
        if (goParent.name.Contains("blockParts"))
        {
            GameObject currentDot = gameObject;
            int currentNum = currentDot.GetComponent<DotInfo>().DotNum;

            int screenWidth = Screen.width;

            GameObject upUpGO = _genNurieBlock.GetDotGOFunc(currentNum + screenWidth);
            GameObject downdownGO = _genNurieBlock.GetDotGOFunc(currentNum - screenWidth);
            GameObject rightRightGO = _genNurieBlock.GetDotGOFunc(currentNum + 1);
            GameObject leftLeftGO = _genNurieBlock.GetDotGOFunc(currentNum - 1);

            bool isUpUpGOActive = false;
            bool isDownDownGOActive = false;
            bool isRightRightGOActive = false;
            bool isLeftLeftGOActive = false;

            if (upUpGO)
            {
                // activeSelf reads the dot's own flag and ignores whether its parents are active.
                isUpUpGOActive = upUpGO.activeSelf;
            }
            if (downdownGO)
            {
                isDownDownGOActive = downdownGO.activeSelf;
            }

            if (rightRightGO)
            {
                isRightRightGOActive = rightRightGO.activeSelf;

            }
            if (leftLeftGO)
            {
                isLeftLeftGOActive = leftLeftGO.activeSelf;

            }


            // destroyChk ends true when every neighbour that exists is active, except in two
            // layouts the cases below leave out: all four neighbours missing, and up and down
            // present with both left and right missing.
            bool destroyChk = false;


            // ---------------
            if (isUpUpGOActive && isDownDownGOActive && isRightRightGOActive && isLeftLeftGOActive)
            {
                destroyChk = true;
            }
            else
            {
                // Any dot without four active neighbours is marked IsAroundDot, including dots
                // that the missing-neighbour cases below still strip.
                gameObject.GetComponent<DotInfo>().IsAroundDot = true;
            }

            // --------上にドットが無いパターン
            if (!upUpGO)
            {
                if (isDownDownGOActive && isRightRightGOActive && isLeftLeftGOActive)
                {
                    destroyChk = true;
                }
                if (!downdownGO && isRightRightGOActive && isLeftLeftGOActive)
                {
                    destroyChk = true;
                }
                if (!leftLeftGO && isDownDownGOActive && isRightRightGOActive)
                {
                    destroyChk = true;
                }
                if (!rightRightGO && isDownDownGOActive && isLeftLeftGOActive)
                {
                    destroyChk = true;
                }
                if (!downdownGO && !leftLeftGO && isRightRightGOActive)
                {
                    destroyChk = true;
                }
                if (!downdownGO && !rightRightGO && isLeftLeftGOActive)
                {
                    destroyChk = true;
                }
                if (!leftLeftGO && !rightRightGO && isDownDownGOActive)
                {
                    destroyChk = true;
                }
            }

            // --------下にドットが無いパターン
            if (!downdownGO)
            {
                if (isUpUpGOActive && isRightRightGOActive && isLeftLeftGOActive)
                {
                    destroyChk = true;
                }
                if (!leftLeftGO && isUpUpGOActive && isRightRightGOActive)
                {
                    destroyChk = true;
                }
                if (!rightRightGO && isUpUpGOActive && isLeftLeftGOActive)
                {
                    destroyChk = true;
                }
                if (!leftLeftGO && !rightRightGO && isUpUpGOActive)
                {
                    destroyChk = true;
                }
            }

            // --------左右にドットが無いパターン
            if (!rightRightGO && isUpUpGOActive && isDownDownGOActive && isLeftLeftGOActive)
            {
                destroyChk = true;

            }
            if (!leftLeftGO && isUpUpGOActive && isDownDownGOActive && isRightRightGOActive)
            {
                destroyChk = true;

            }
            // --------


            if (destroyChk)
            {
                // Stripped dots stay active, so they still count as filled in their neighbours'
                // checks.
                DestroyFunc();

            }


        }

    }


    // 地味な破棄
    public void DestroyFunc()
    {
        // Destroy is deferred to the end of the frame. Removing this component also stops its
        // FixedUpdate, and the MeshRenderer must exist for the last step.
        if (_rigidBody)
        {
            Destroy(_rigidBody);

        }
        if (_collider)
        {
            Destroy(_collider);
        }

        Destroy(GetComponent<DotCollider>());

        // ドットのRendererを使わないにしとく
        gameObject.GetComponent<MeshRenderer>().enabled = false;


    }


    /// <summary>
    /// Waits in scaled game time, then runs the action.
    /// </summary>
    private IEnumerator DelayMethod(float waitTime, System.Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }

}
