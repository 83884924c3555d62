// Stand-in for Unity's UnityEngine.UI.Selectable: the base of the clickable UI controls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        // Unity's interactable; the game never changes it, the host may.
        internal bool interactable = true;

        // As Unity's Selectable.IsInteractable: interactable and active; only then does a tap act.
        internal bool IsInteractable()
        {
            return interactable && IsActive();
        }
    }
}
