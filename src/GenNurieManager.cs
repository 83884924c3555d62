/*
 * Steps through a list of numbers parsed by the SequenceListClass on the same object.
 * SetSeaquanceFunc re-reads the list, records the start time when at the first entry and runs the
 * given action. CheckNextGenFunc advances the index: past the last entry it logs the total elapsed
 * time and resets to zero, otherwise it starts the next step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenNurieManager : MonoBehaviour
{
    [SerializeField]
    NurieManager _nurieManager;

    SequenceListClass _sequenceList;
    List<int> _sqList;
    DateTime _allStartTime;
    int _currentSqNum;

    // Start is called before the first frame update
    void Start()
    {
        _currentSqNum = 0;
        _sequenceList = GetComponent<SequenceListClass>();
    }

    void SetSeaquanceFunc(Action action)
    {
        _sqList = _sequenceList.GetSeqenceListFnc();
        if (_sqList != null)
        {
            if (_currentSqNum == 0) _allStartTime = System.DateTime.Now;
            if (action != null)
            {
                action();
            }
        }
        else
        {
            // A null list means the input text did not match the accepted number format.
            Debug.LogError("nurie番号を入れてください。");
        }
    }

    public void StartGenNurieInEditorModeFunc()
    {
        Action action = () =>
        {
        };

        SetSeaquanceFunc(action);
    }

    void StartCurrentGenNurieFunc()
    {
    }

    public void CheckNextGenFunc()
    {
        _currentSqNum++;

        // Example: with the list [3,4,5] and the index at 0, the third call makes the index 3,
        // which is past the last entry, so the index resets.
        if (_currentSqNum > _sqList.Count - 1)
        {
            Debug.LogWarning("all gen end");
            Debug.LogWarning("elapse : " + (DateTime.Now - _allStartTime));
            _currentSqNum = 0;
        }
        else
        {
            StartGenNurieInEditorModeFunc();
        }
    }

    IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }
}
