/*
 * Holds the state of one dot in a grid numbered row by row, with Screen.width dots per row.
 * SetCheckUDLRNumArrFunc fills twelve neighbour indices for DotNum, and
 * SetContactBlockPartsArrFunc grows a list of touching block-part numbers without duplicates.
 */
using UnityEngine;

public class DummyDotGOClass
{
    public int DotNum = -1;
    public bool IsAroundDot;
    public bool[] CheckEndUDLRArr = new bool[8] { false, false, false, false, false, false, false, false };
    public int[] CheckUDLRNumArr = new int[12];

    public int BlockPartsNum;
    public bool ExtensionDotEnd;
    public bool IsExtensionStop;
    public bool IsEndCheckAround;
    public int resultDotW;
    public int CheckPutUDLRXnum;
    public int CheckPutUDLRYnum;

    public int[] ContactBlockPartsArr;

    public void SetCheckUDLRNumArrFunc()
    {
        int width = Screen.width; //x

        //abでの計算
        CheckPutUDLRXnum = DotNum % width; //たとえば501までなら1
        CheckPutUDLRYnum = DotNum / width; //例501までなら0。１が繰り返されるのは[width]です。

        //計算元：x = 横, y = 縦
        //（右）
        CheckUDLRNumArr[0] = DotNum + width;
        CheckUDLRNumArr[1] = (CheckPutUDLRYnum - 1) * width + CheckPutUDLRXnum;
        CheckUDLRNumArr[2] = DotNum - 1;  //左側（右下がりの斜め線）を見る
        CheckUDLRNumArr[3] = CheckPutUDLRYnum * width + CheckPutUDLRXnum + 1; //右側（右下がりの斜め線）を見る
        //斜め線もチェック
        CheckUDLRNumArr[4] = CheckUDLRNumArr[0] + width;
        CheckUDLRNumArr[5] = (CheckPutUDLRYnum - 2) * width + CheckPutUDLRXnum;
        CheckUDLRNumArr[6] = DotNum - 2;  //左側（右下がりの斜め線）を見る
        CheckUDLRNumArr[7] = CheckPutUDLRYnum * width + CheckPutUDLRXnum + 2; //右側（右下がりの斜め線）を見る
        //<|> が<-|> になっている箇所があったら、つながっておりangleは一緒とみなす。
        CheckUDLRNumArr[8] = DotNum - 1 + width;
        CheckUDLRNumArr[9] = DotNum + 1 + width;
        CheckUDLRNumArr[10] = DotNum - 1 - width;
        CheckUDLRNumArr[11] = DotNum + 1 - width;
    }

    public int[] GetCheckUDLRNumArrFunc()
    {
        return CheckUDLRNumArr;
    }

    public void SetContactBlockPartsArrFunc(int contactBlockPartsNum)
    {
        // Array.IndexOf finds existing entries, and the array grows by one only for a new number,
        // so each number appears once, in insertion order.
        if (System.Array.IndexOf(ContactBlockPartsArr, contactBlockPartsNum) == -1)
        {
            System.Array.Resize(ref ContactBlockPartsArr, ContactBlockPartsArr.Length + 1);
            ContactBlockPartsArr[ContactBlockPartsArr.Length - 1] = contactBlockPartsNum;
        }
    }
}
