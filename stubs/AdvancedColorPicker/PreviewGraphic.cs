// Stand-in for the AdvancedColorPicker asset's PreviewGraphic: while enabled, its Graphic shows the picker's colour.
using UnityEngine;
using UnityEngine.UI;

namespace AdvancedColorPicker
{
    public class PreviewGraphic : MonoBehaviour
    {
        private ColorPicker picker;

        public ColorPicker Picker
        {
            get { return picker; }
            set
            {
                if (picker == value)
                {
                    return;
                }
                StopListening();
                picker = value;
                if (enabled && gameObject.activeInHierarchy)
                {
                    StartListening();
                }
            }
        }

        private void OnEnable()
        {
            StartListening();
        }

        private void OnDisable()
        {
            StopListening();
        }

        private void StartListening()
        {
            if (picker == null)
            {
                return;
            }
            picker.ColorChanged -= Show;
            picker.ColorChanged += Show;
            Show(picker.CurrentColor);
        }

        private void StopListening()
        {
            if (picker != null)
            {
                picker.ColorChanged -= Show;
            }
        }

        private void Show(Color color)
        {
            if (this == null)
            {
                return;
            }
            Graphic graphic = GetComponent<Graphic>();
            if (graphic != null)
            {
                graphic.color = color;
            }
        }
    }
}
