/*
 * Parses the text of a UI field into a list of numbers. GetSeqenceListFnc accepts comma-separated
 * items, each a single non-negative number or an inclusive a-b range. It expands the ranges, drops
 * repeated values and keeps the order in which values first appear. Input that does not match the
 * pattern returns null, and a successful result is also kept in SequanceList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class SequenceListClass : MonoBehaviour
{
    [SerializeField]
    Text _genSequanceTxtNumStr;

    public List<int> SequanceList;

    // Start is called before the first frame update
    void Start()
    {
    }

    public List<int> GetSeqenceListFnc()
    {
        string setInputGenNurieNumStr = _genSequanceTxtNumStr.text;
        //入力がない
        Debug.Log("targetStr : " + setInputGenNurieNumStr);
        // Matches "3", "1-4" or "2,5-7,9"; spaces, empty items, signs and "1-2-3" fail.
        Regex reg = new Regex(@"^[0-9]+(-[0-9]+)?(,[0-9]+(-[0-9]+)?)*$"); //数値と(,)(-)区切りの並び

        // Empty input also fails the pattern and returns null.
        if (!reg.IsMatch(setInputGenNurieNumStr))
        {
            //入力がない
            return null;
        }
        else
        {
            //入力が出会った
            SequanceList = new List<int>();

            //単数
            if (setInputGenNurieNumStr.IndexOf(",") == -1 && setInputGenNurieNumStr.IndexOf("-") == -1)
            {
                // Convert.ToInt32 throws OverflowException for digit strings beyond int range,
                // even though the pattern accepts them.
                SequanceList.Add(Convert.ToInt32(setInputGenNurieNumStr));
            }
            else
            {
                //単数でないパターン
                if (setInputGenNurieNumStr.IndexOf(",") != -1)
                {
                    //(,)区切り
                    char ss = ',';
                    string[] SubstrList = setInputGenNurieNumStr.Split(ss);
                    for (int i = 0; i < SubstrList.Length; i++)
                    {
                        char ss2 = '-';

                        if (SubstrList[i].IndexOf("-") != -1)
                        {
                            //(-)区切り
                            string[] SubstrList2 = SubstrList[i].Split(ss2);
                            int startNum = Convert.ToInt32(SubstrList2[0]);
                            int endNum = Convert.ToInt32(SubstrList2[1]);
                            // A descending range such as 5-3 adds nothing, because the loop starts
                            // past its end.
                            for (int j = startNum; j <= endNum; j++)
                            {
                                if (!SequanceList.Contains(j))
                                {
                                    SequanceList.Add(j);
                                }
                            }

                        }
                        else
                        {
                            // Example: "2,5-7,6,2" gives [2,5,6,7]; the later 6 and 2 are skipped.
                            if (!SequanceList.Contains(Convert.ToInt32(SubstrList[i])))
                            {
                                SequanceList.Add(Convert.ToInt32(SubstrList[i]));
                            }
                        }
                    }
                }
                else
                {
                    //(,)がない
                    char ss2 = '-';
                    // With no comma, the pattern allows only a single range here, so the split
                    // yields exactly two parts.
                    if (setInputGenNurieNumStr.IndexOf("-") != -1)
                    {
                        //(-)区切り
                        string[] SubstrList2 = setInputGenNurieNumStr.Split(ss2);
                        int startNum = Convert.ToInt32(SubstrList2[0]);
                        int endNum = Convert.ToInt32(SubstrList2[1]);
                        for (int j = startNum; j <= endNum; j++)
                        {
                            if (!SequanceList.Contains(j))
                            {
                                SequanceList.Add(j);
                            }
                        }
                    }
                }
            }
            return SequanceList;
        }
    }

}
