/*
 * Holds a serialized reference to a pinch dialog object but does nothing at start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogPinchExplain : MonoBehaviour
{
    [SerializeField]
    private GameObject _dialogPinch;

    void Start()
    {
    }
}
