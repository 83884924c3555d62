/*
 * Every frame, tints its Image with the fully saturated, full-brightness color of the picker's
 * hue, scaling H by 1/360 into the 0 to 1 range HSVToRGB expects.
 */
using UnityEngine;
using UnityEngine.UI;
using AdvancedColorPicker;

public class ColorEditHSVBar : MonoBehaviour {
    [SerializeField] private ColorPicker _colorPicker;

    private Image _image;


    private void Start() {
        _image = GetComponent<Image>();
    }

    private void Update() {
        Color color = Color.HSVToRGB((float)_colorPicker.hsv.H / 360, 1, 1);
        _image.color = color;
    }
}
