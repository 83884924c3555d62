/*
 * Plain data holder for a block part: its number, its contact flags, and a Rect kept through
 * SetInfoRect and GetInfoRect.
 */
using UnityEngine;

//ブロックパーツDot手動登録確認用
public class DummyBlockPartsGOClass
{

    public int BlockPartsNum;
    public bool[] ContactBlockArr;
    private Rect _infoRect;


    public void SetInfoRect(Rect rect)
    {
        _infoRect = rect;
    }

    public Rect GetInfoRect()
    {
        return _infoRect;
    }
}
