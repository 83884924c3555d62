// Stand-in for DOTween Pro's DG.Tweening.DOTweenAnimation: an inspector-set animation component; the game only toggles enabled.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
    }
}
